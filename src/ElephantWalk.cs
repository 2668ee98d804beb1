/*
 * Moves the rigidbody from the vertical and horizontal input axes in each physics step and
 * animates four child transforms named as legs while it moves. Forward gives speed 1 and backward
 * gives -0.5, but any turn rotates the body about its up axis and overrides speed with 0.3.
 * currentspeed ramps from 0 to 1 during continuous movement and scales each step. Legs follow
 * sine-driven offsets while moving; otherwise they decay toward their local origin, and the phase
 * and ramp reset.
 */
using UnityEngine;

public class ElephantWalk : MonoBehaviour {

	new private Rigidbody rigidbody;
	private float movetime;
	private float currentspeed;
	private float walkspeed = 1f;
	private float turnspeed = 5f;
	private float walkanimspeed = 4f;

	private Transform leg1;
	private Transform leg2;
	private Transform leg3;
	private Transform leg4;

	// Use this for initialization
	void Start () 
	{
		rigidbody = GetComponent<Rigidbody> ();
		leg1 = transform.Find ("leg1");
		leg2 = transform.Find ("leg2");
		leg3 = transform.Find ("leg3");
		leg4 = transform.Find ("leg4");
	}
	
	void FixedUpdate () 
	{
		bool walking = false;
		float speed = 0;
		// forwards
		if (Input.GetAxis("Vertical")>0.1) 
		{
			speed = 1;
		}
		// backwards
		else if (Input.GetAxis("Vertical")<-0.1) 
		{
			speed = -0.5f;
		}
		// left
		if (Input.GetAxis("Horizontal")<-0.1) 
		{
			Quaternion yaw = Quaternion.Euler (-transform.up * turnspeed * Time.deltaTime);
			rigidbody.rotation = rigidbody.rotation * yaw;
			speed = 0.3f;
		}
		// right
		if (Input.GetAxis("Horizontal")>0.1) 
		{
			Quaternion yaw = Quaternion.Euler (transform.up * turnspeed * Time.deltaTime);
			rigidbody.rotation = rigidbody.rotation * yaw;
			speed = 0.3f;
		}

		speed = Mathf.Min (1, speed);

		if (speed != 0) 
		{
			currentspeed = Mathf.Min (1, currentspeed + Time.deltaTime);
			rigidbody.MovePosition (transform.position + transform.forward * speed * walkspeed * currentspeed * Time.deltaTime);
			walking = true;
		}

		if (walking) 
		{
			// On the first moving step, the phase is recovered from the current leg heights with
			// asin; PI is added when leg2 is raised, which puts the phase in the half-cycle where
			// leg2 lifts.
			if (movetime == 0)
			{
				float time1 = Mathf.Asin (leg1.localPosition.y);
				float time2 = Mathf.Asin (leg2.localPosition.y);
				movetime = Mathf.Max (time1, time2);
				if (time2 != 0)
					movetime += Mathf.PI;
			}
			movetime += Time.deltaTime * walkanimspeed;
			// Legs 1 and 4 lift while the sine is positive and legs 2 and 3 while it is negative,
			// so diagonal pairs alternate; Min(movetime,1) shrinks the stride early in the cycle.
			leg1.localPosition = Mathf.Max(0,Mathf.Sin (movetime)) * Vector3.up + Mathf.Max(0,-Mathf.Cos (movetime))*0.5f*speed*Mathf.Min(movetime,1)*Vector3.forward;
			leg2.localPosition = Mathf.Max(0,-Mathf.Sin (movetime)) * Vector3.up + Mathf.Max(0,+Mathf.Cos (movetime))*0.5f*speed*Mathf.Min(movetime,1)*Vector3.forward;
			leg3.localPosition = Mathf.Max(0,-Mathf.Sin (movetime)) * Vector3.up + Mathf.Max(0,+Mathf.Cos (movetime))*0.5f*speed*Mathf.Min(movetime,1)*Vector3.forward;
			leg4.localPosition = Mathf.Max(0,Mathf.Sin (movetime)) * Vector3.up + Mathf.Max(0,-Mathf.Cos (movetime))*0.5f*speed*Mathf.Min(movetime,1)*Vector3.forward;
		} 
		else 
		{
			// gradual stop
			leg1.localPosition = leg1.localPosition * (1f-2f*Time.deltaTime);
			leg2.localPosition = leg2.localPosition * (1f-2f*Time.deltaTime);
			leg3.localPosition = leg3.localPosition * (1f-2f*Time.deltaTime);
			leg4.localPosition = leg4.localPosition * (1f-2f*Time.deltaTime);
			// Zero phase makes the next walk re-derive it from leg heights.
			movetime = 0;
			currentspeed = 0;
		}
	}
}
