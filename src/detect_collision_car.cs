using UnityEngine;


 

public class detect_collision_car : MonoBehaviour {

 

	// Use this for initialization

	void Start () {

	

	}

	

 

	public void OnCollisionEnter( Collision other)

	{

		GameObject collided_with = other.collider.gameObject;

		if (collided_with.tag == "Player") {



			// Straightening starts one second after touching a Player-tagged object.
			Invoke("lerpStraight",1f);

		}

	}

 

 

	bool toLerp;

 

	void lerpStraight()

	{

		toLerp = true;

	}

 

 

	// Update is called once per frame

	void Update () {

		if (toLerp) {

			// Eases 8% per frame toward zero rotation. It stops once the rotation is within 1
			// degree of zero.
			if (Quaternion.Angle (transform.localRotation, Quaternion.identity) > 1f) {

				transform.localRotation = Quaternion.Lerp (transform.localRotation,

					new Quaternion (0, 0, 0, transform.localRotation.w), 0.08f);

			}

			else {

				toLerp = false;

			}

 

		}

	

	}

}
