using UnityEngine;

public class Win : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Any collider entering the trigger ends the game; this needs a Score in the scene.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		Score sc = (Score) FindObjectOfType(typeof(Score));
		sc.Win ();
	}
	// Update is called once per frame
	void Update () {
		
	}
}
