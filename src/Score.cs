/*
 * Shows a score starting at 10 and a running clock on child Text objects found by name. Bonk
 * lowers the score, Win stops the clock, hides help and shows the final score, and R reloads scene
 * 0 while Escape quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Score : MonoBehaviour {

	private int thescore;
	private UnityEngine.UI.Text score;
	private UnityEngine.UI.Text help;
	private UnityEngine.UI.Text youwin;
	private UnityEngine.UI.Text time;
	private float thetime;
	private bool counting;
	
	void Start () {
		counting = true;
		thescore = 10;
		score = transform.Find ("Points").GetComponent<Text> ();
		time = transform.Find ("time").GetComponent<Text> ();
		help = transform.Find ("Help").GetComponent<Text> ();
		youwin = transform.Find ("youwin").GetComponent<Text> ();
		score.text = "Score: " + thescore;
		youwin.enabled = false;
	}
	void Update() {
		if(Input.GetKey(KeyCode.R)){
			SceneManager.LoadScene(0);
		}
		if(Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
		if (counting) {
			thetime += Time.deltaTime;
			// For thetime 3725.4 this gives hours 1, minutes 62 % 60 = 2 and seconds 5, shown as
			// 1:02:05.
			int hours = Mathf.FloorToInt (thetime / 3600F);
			int minutes = Mathf.FloorToInt (thetime / 60F) % 60;
			int seconds = Mathf.FloorToInt (thetime % 60);

			string niceTime = string.Format ("{0}:{1:00}:{2:00}", hours, minutes, seconds);
			time.text = "Time Taken: " + niceTime;
		}
	}

	public void Bonk () {
		thescore--;
		score.text = "Score: " + thescore;
	}
	public void Win () {
		counting = false;
		help.enabled = false;
		youwin.enabled = true;
		score.text = "Final score: "+thescore;
	}
}
