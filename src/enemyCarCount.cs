/*
 * Activates two enemy cars per level from this object's children and gives each a path from paths.
 * Children 0 to 4 start moving at once, and later ones are flagged with random_z2 instead.
 */
using UnityEngine;


 

public class enemyCarCount : MonoBehaviour {

 

	public PathManager[] paths;

 

	// Use this for initialization

	void Awake () {

		

		int level = playerPrefz.getCurrentLevel ();

 

		int totalCars = level * 2;

 

		for (int i = 0; i < totalCars; i++) {

			int j = i;

			// Paths repeat after the fifth car; for example, level 3 gives six cars, and child 5
			// reuses paths[0].
			if (i >= 5) {

				j = i - 5;

			}

			transform.GetChild (i).gameObject.SetActive(true);

 

 

			transform.GetChild (i).GetComponent<hoMove> ().SetPath (paths [j]);

			if (i >= 5) {

				transform.GetChild (i).GetComponent<hoMove> ().random_z2 = true;

			}

 

			else {

				transform.GetChild (i).GetComponent<hoMove> ().StartMove ();

			}

		}

 

	}

 

	void startNow(Transform t)

	{



	}

 

	// Update is called once per frame

	void Update () {

	

	}

}
