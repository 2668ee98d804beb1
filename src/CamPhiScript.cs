using UnityEngine;

public class CamPhiScript : MonoBehaviour {

	public float sens = 5f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Pitch turns only while the right mouse button is held; the mouse delta is negated before
		// it rotates about the local x axis.
		float yRot = Input.GetAxisRaw ("Mouse Y")*sens;
		if(Input.GetMouseButton(1)){
		transform.Rotate (new Vector3 (-yRot, 0, 0));
	}
		}
}
