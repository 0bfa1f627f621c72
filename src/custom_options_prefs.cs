/*
 * Applies saved vehicle choices to the object it sits on, acting as a car holder, a wheel set or a
 * paint body according to select_type. A car holder shows only the child matching
 * playerPrefz.getCar and, outside the selection scene, hands that child to the RCC camera and to
 * GameController through setNewCar. Wheels show only the saved rim child, and a paint body gets a
 * copy of its pr_index material coloured from p_color. When optional is set, optional_int
 * overwrites the saved value first; tyre_j and paint_j save and apply a new choice at runtime.
 */
using UnityEngine;


 

public class custom_options_prefs : MonoBehaviour {

 

	const int total_cars = 3;

	const int total_paint = 3;

	const int total_rim = 5;

 

	public  bool selection_scene;

 

	[Header("Only for checking:")]

	public bool optional;

	public int optional_int;

 

	public type select_type;

 

	public enum type

	{

		wheel,

		paintJob,

		car

	}

 

	[Header("Car Selection:")]

    public GameObject carCam;

    [Header("Paint Job:")]

	public Renderer rend;

	public int pr_index;

	public Color[] p_color;

	 

 

 

	// Use this for initialization

	void Awake()

	{

		// Taken for every type; paint bodies need it both in Start and in paint_j.
		rend = GetComponent<Renderer>();

		if (select_type == type.car) {

				

				

			if (optional) {

					playerPrefz.setCar (optional_int);

			}

 

			// A saved index with no matching child leaves every car hidden.
			int setNo = playerPrefz.getCar ();

			 

 

			for (int i = 0; i < gameObject.transform.childCount; i++) {

 

				if (i == setNo) {

 

					gameObject.transform.GetChild (i).gameObject.SetActive (true);

 

					if (selection_scene == false) {

                        

                        carCam.GetComponent<RCC_Camera>().playerCar = gameObject.transform.GetChild (i);
                        GameObject.Find("GameController").SendMessage("setNewCar", gameObject.transform.GetChild(i));

					} 

				} else {

					gameObject.transform.GetChild (i).gameObject.SetActive (false);

				}

			}

		}

 

	}

	void Start () {

		

 

		// Wheel and paint settings apply here only outside the selection scene; in the garage they
		// arrive through tyre_j and paint_j.
		if (selection_scene == false) {

			if (optional && select_type == type.wheel) {

					playerPrefz.setRIM (optional_int);

			}

			if (select_type == type.wheel) {

				 

				int setNo = playerPrefz.getRIM ();

 

 

				for (int i = 0; i < gameObject.transform.childCount; i++) {

 

					if (i == setNo) {

 

						gameObject.transform.GetChild (i).gameObject.SetActive (true);

 

					} else {

						gameObject.transform.GetChild (i).gameObject.SetActive (false);

					}

				}

			}

 

			if (select_type == type.paintJob) {

				if (optional) {

					playerPrefz.setPaintJob (optional_int);

				}

				// The material is copied so that only this renderer's slot changes colour, and the
				// array is written back because materials returns a copy.
				Material[] m = rend.materials;

				Material newMat = new Material(m[pr_index]);

 

				// The saved paint index must lie within p_color.
				newMat.color = p_color[playerPrefz.getPaintJob ()];

				m[pr_index] = newMat;

 

				rend.materials = m;

			}

		}

	}

 

 

	// Update is called once per frame

	void Update () {

	

	}

 

	/// <summary>
	/// Called for each wheel; a val with no matching child hides all the rims but is still saved.
	/// </summary>
	public void tyre_j(int val)

	{

		if (select_type == type.wheel) {

 

			playerPrefz.setRIM (val);

 

 

			for (int i = 0; i < gameObject.transform.childCount; i++) {

 

				if (i == val) {

 

					gameObject.transform.GetChild (i).gameObject.SetActive (true);

 

				} else {

					gameObject.transform.GetChild (i).gameObject.SetActive (false);

				}

			}

		}

	}

 

	public void paint_j(int val)

	{

		if (select_type == type.paintJob) {

 

			playerPrefz.setPaintJob (val);

 

			Material[] m = rend.materials;

			Material newMat = new Material (m [pr_index]);

 

			newMat.color = p_color [val];

 

			m [pr_index] = newMat;

 

			rend.materials = m;

		}

 

	}

 

    public void Change()

    {



    }

}
