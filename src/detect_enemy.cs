using UnityEngine;

using System.Collections;

using CnControls;

 

public class detect_enemy : MonoBehaviour {

 

	public Transform current_target;

 

	public Transform rotObj;

	public Transform base1;

 

	public GameObject hammer;

 

	Animation anim;

 

 

	// Use this for initialization

	void Start () {

 

		canHit = true;

		anim = hammer.GetComponent<Animation> ();

		// Moves the hammer to its rest angle on the local x axis over half a second.
		iTween.RotateTo (hammer, iTween.Hash ("x", hammer_native_value, "time", 0.5f, "easetype", iTween.EaseType.linear, "isLocal", true));

	}

 

 

	bool toLerp;

	public float hammer_hit_value;

	bool canHit = true;

	public float hammer_above_value = 100f;

	public float hammer_native_value = 50f;

 

	void FixedUpdate()

	{

		if (toLerp == true && current_target) {

 

			// Tracking stops once the target's health_script reports it dead, but current_target
			// stays set.
			if (current_target.transform.parent && current_target.transform.parent.GetComponent<health_script> ()) {

				if (current_target.transform.parent.GetComponent<health_script> ().isDead == true) {

					toLerp = false;

				} 



			} 

 

			rotObj.transform.LookAt(current_target);

			// Vector3.Lerp clamps a factor of 1.5 to 1, so base1 snaps to the target yaw on every
			// step.
			base1.transform.localEulerAngles = Vector3.Lerp (transform.localEulerAngles, new Vector3 (0, rotObj.localEulerAngles.y, 0), 1.5f);

		}

 

		else {

			base1.transform.localEulerAngles = Vector3.Lerp (transform.localEulerAngles, new Vector3 (0, 0,0), 1.5f);

		}

 

		if (hitPressed) {

			hitPressed = false;

			if (canHit == true) {

				canHit = false;

 

				hammer_hit ();

			}

 

		}

 

	}

 

	// A press is kept until the next physics step, which may not come every frame.
	bool hitPressed;

	void Update()

	{

		if (Input.GetKeyDown (KeyCode.I) ||CnInputManager.GetButtonDown("b1") )

			hitPressed = true;

	}

 

	public void OnTriggerEnter(Collider c)

	{

		// Only living targets, whose parent holds health_script, are taken.
		if (c.transform.parent && c.transform.parent.GetComponent<health_script>() && c.transform.parent.GetComponent<health_script>().isDead == false) {

			current_target = c.transform;
		}

	}

 

	public void OnTriggerExit(Collider c)

	{

		toLerp = false;

	}

 

	public void OnTriggerStay(Collider c)

	{

		toLerp = true;

	}

 

 

	public void hammer_hit()

	{

		canHit = false;

		StopCoroutine (hit2 ());

		StartCoroutine (hit2 ());

	}

 

	IEnumerator hit2()

	{

		anim.Play ();

		yield return new WaitForSeconds (1f);

 

		canHit = true;

	}

}
