// The start: builds the room as scene 0 on the engine stand-in in stubs/ and plays it from typed lines.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	static Transform elephant, vase, cam;

	public static void Main () {
		// The flag is static, so a quit from an earlier run would end this one at once.
		Application.quit = false;
		SceneManager.scenes.Add (Room);
		SceneManager.LoadScene (0);
		// Quit is checked before each read, so no line after Escape is taken.
		for (string line; !Application.quit && (line = Console.ReadLine ()) != null;)
			Play (line);
	}

	// a line is [frames] [keys...] [x,y]: the keys held, and the mouse at x,y, for that many frames
	public static void Play (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		var keys = new HashSet<KeyCode> ();
		// With no x,y word the mouse stays put; keys not named count as released.
		var mouse = Input.mousePosition;
		int frames = 1;
		foreach (var word in words) {
			var xy = word.Split (',');
			// A number is tried first, so 1,2 falls to the x,y case; 50 W 330,250 runs 50 frames
			// holding W at 330,250.
			if (int.TryParse (word, out int n))
				frames = n;
			else if (xy.Length == 2)
				mouse = new Vector3 (float.Parse (xy[0]), float.Parse (xy[1]), 0);
			else if (Enum.TryParse (word, true, out KeyCode key))
				keys.Add (key);
		}
		// Each frame gets the same input, so the mouse moves only in the line's first frame.
		for (int i = 0; i < frames && !Application.quit; i++) {
			Input.Feed (keys, mouse);
			Engine.Frame ();
		}
		// Texts print in creation order: Points, time, Help, youwin.
		Console.WriteLine (string.Join (" | ", UnityEngine.Object.All<Text> ().Where (t => t.enabled).Select (t => t.text)));
		foreach (var t in new[] { elephant, vase, cam })
			Console.WriteLine ($"{t.name} at {t.position} facing {t.forward}");
	}

	// the floor, the elephant, a vase ahead of it, the exit further on, the camera rig and the HUD
	static void Room () {
		// Touching faces do not overlap, so the elephant, bottom at y 0, rests on the floor's top
		// with no contact.
		Box ("room1", new Vector3 (0, -0.5f, 0), new Vector3 (20, 1, 20));
		var e = Box ("elephant", new Vector3 (0, 1, 0), new Vector3 (1, 2, 2));
		e.tag = "Player";
		e.AddComponent<Rigidbody> ();
		for (int i = 1; i <= 4; i++)
			Child ("leg" + i, e);
		e.AddComponent<ElephantWalk> ();
		var v = Box ("vase", new Vector3 (0, 0.25f, 2), new Vector3 (0.5f, 0.5f, 0.5f));
		v.AddComponent<Rigidbody> ();
		v.AddComponent<Delicate> ();
		var exit = Box ("exit", new Vector3 (0, 1, 6), new Vector3 (2, 2, 1));
		exit.GetComponent<Collider> ().isTrigger = true;
		exit.AddComponent<Win> ();
		var pivot = new GameObject ("pivot");
		pivot.AddComponent<CamThetaScript> ();
		var c = Child ("camera", pivot);
		c.transform.localPosition = new Vector3 (0, 5, -5);
		// Pitched 45 degrees down from (0, 5, -5), the camera looks at the pivot at the origin.
		c.transform.localRotation = Quaternion.Euler (new Vector3 (45, 0, 0));
		c.AddComponent<CamPhiScript> ();
		c.AddComponent<Camera> ();
		var hud = new GameObject ("HUD");
		foreach (var (name, text) in new[] { ("Points", ""), ("time", "Time Taken: 0:00:00"), ("Help", "W walks, A and D turn, Mouse0 drags, Mouse1 looks, R restarts, Escape quits"), ("youwin", "You win!") })
			Child (name, hud).AddComponent<Text> ().text = text;
		hud.AddComponent<Score> ();
		(elephant, vase, cam) = (e.transform, v.transform, c.transform);
	}

	/// <summary>
	/// Only the parent field is set, so the child keeps local position zero and starts at its
	/// parent's position.
	/// </summary>
	static GameObject Child (string name, GameObject parent) {
		var g = new GameObject (name);
		g.transform.parent = parent.transform;
		return g;
	}

	static GameObject Box (string name, Vector3 at, Vector3 size) {
		var g = new GameObject (name);
		g.transform.position = at;
		g.AddComponent<Collider> ().size = size;
		return g;
	}
}
