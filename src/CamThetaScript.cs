using UnityEngine;

public class CamThetaScript : MonoBehaviour {

	public float sens = 5f;
	public GameObject go;

	// Use this for initialization
	void Start () {
		go = gameObject;
		// Applies a one-off half-degree yaw when the scene starts.
		transform.Rotate (new Vector3(0,0.5f,0));
	}
	
	// Update is called once per frame
	void Update () {
		// The sign flips twice, here and in the Rotate call, so the net yaw is Mouse X times sens.
		float xRot = Input.GetAxisRaw ("Mouse X")*-sens;
		if(Input.GetMouseButton(1)){
			transform.Rotate (new Vector3 (0, -xRot, 0));
		}
	}
}
