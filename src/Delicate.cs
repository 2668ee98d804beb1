using UnityEngine;

public class Delicate : MonoBehaviour {

	private Vector3 lastFloorPoint;
	private Vector3 thisFloorPoint;
	private bool amHit;
	private bool lastclicked;
	private float hoverHeight;

	private Rigidbody r;

	// Use this for initialization
	void Start () 
	{
		r = GetComponent<Rigidbody>();
		hoverHeight = transform.position.y + 1;
		lastclicked = false;
	}

	void FixedUpdate()
	{
		// Dragging needs both flags: lastclicked is set only when the press starts over this
		// object, and amHit while the held ray keeps hitting it.
		if (amHit && lastclicked) 
		{
			// Height is capped one unit above the starting height. Above the cap the object snaps
			// down and loses its vertical speed.
			if (transform.position.y > hoverHeight)
			{
				// snap to height
				Vector3 temp = transform.position;
				temp.y = hoverHeight;
				r.MovePosition (temp);
				r.velocity = r.velocity - r.velocity.y * Vector3.up;
			}
			else
			{
				// lift off
				Vector3 temp = transform.position;
				// Below the cap it eases toward 0.2 above the cap. For example, with the cap at 1,
				// y at 0 and a 0.02 step, it rises 1.2*0.02*2 = 0.048.
				temp.y = temp.y +(hoverHeight + 0.2f - transform.position.y) * Time.deltaTime * 2;
				r.MovePosition (temp);
			}

			// Pushes along the distance the cursor moved over the floor since the last physics
			// step; the damping force below keeps the drag from overshooting.
			r.AddForce ((thisFloorPoint-lastFloorPoint) * 50);
			r.AddForce (Vector3.up * 10);
			r.AddForce (-5.5f * r.velocity);
			lastFloorPoint = thisFloorPoint;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Mouse button just pressed
		if (Input.GetMouseButtonDown (0)) 
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);//define ray from screen pointer to object 

			RaycastHit[] hits;
			hits = Physics.RaycastAll (ray);
			foreach (RaycastHit hit in hits)
			{
				if (hit.transform == transform) lastclicked = true;
				// The floor is recognised only by the object name "room1".
				if (hit.transform.name == "room1")
				{
					lastFloorPoint = hit.point;
				}
			}
		}

		// Mouse button held
		if (Input.GetMouseButton (0)) 
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);//define ray from screen pointer to object 

			RaycastHit[] hits;
			hits = Physics.RaycastAll (ray);
			foreach (RaycastHit hit in hits)
			{
				if (hit.transform == transform) 
				{
					amHit = true;
				}
				else if (hit.transform.name == "room1")
				{
					// update record of last floor position
					thisFloorPoint = hit.point;
				}
			}
		}
		else
		{
			// Releasing the button ends the drag, so a new press must start over the object.
			amHit = false;
			lastclicked = false;
		}
	}

	void OnCollisionEnter(Collision col)
	{
		// Each new contact with the Player tag costs one point, so repeated bumps keep
		// subtracting.
		if (col.collider.gameObject.tag == "Player") 
		{
			print ("BANG");
			print (gameObject.name);
			Score sc = (Score) FindObjectOfType(typeof(Score));
			sc.Bonk();
		}
	}
}
