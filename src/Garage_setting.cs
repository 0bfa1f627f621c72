/*
 * Drives a garage screen where the player steps through three cars, sees their stat bars, unlocks
 * a locked car with a rewarded video, then moves on to paint and tyre choices. The shown car index
 * is saved through playerPrefz, and unlock flags live in playerPrefz.unlockCars. STATE_GAR tracks
 * the step: next and back move between the car stage (0) and the customisation stage (1), and next
 * from stage 1 shows the main canvas and asks LevelSelection to show an ad. Paint and tyre buttons
 * forward to custom_options_prefs components found by tag.
 */
using UnityEngine;

 

using UnityEngine.SceneManagement;

using UnityEngine.UI;

 

public class Garage_setting : MonoBehaviour {

 

 

	[Header("Add your Vehicles")]

	public GameObject[] vehicle;

 

 

	[Header("Number Changeables")]

	public int number;

 

	public string[] messages;

 

	/// <summary>
	/// Indexed by car number; each value goes straight into an Image fillAmount, so values from 0
	/// to 1 span an empty to a full bar.
	/// </summary>
	public accel[] speedSetting;

 

	[System.Serializable]

	public struct accel

	{

		public float speed;

		public float engine;

		public float steering;

	}

 

 

	public Image engine_;

	public Image speed_;

	public Image steering_;

 

	[Header("paint job UI:")]

	public Image[] paintIm;

 

 

	[Header("other1:")]

	public bool a;

	

	public int CurrentUnlock;

	

	public GameObject video_button;

 

 

	/// <summary>
	/// Must stay a valid index into speedSetting and playerPrefz.unlockCars.
	/// </summary>
	int current_CAR;

 

	public GameObject CAR_;

 

 

	public GameObject next_button;

 

	public GameObject Ui_image;



    public GameObject cam;
    public GameObject mainCanvas;
    public GameObject setting2;

    [System.Serializable]

	public struct pkg_1

	{

		public GameObject setting1;

		public GameObject leftB;

		public GameObject rightB;

	}

	public pkg_1 setting1;

 

    /// <summary>
    /// The first load of this scene in a run locks cars 1 and 2 until a video reward; later loads
    /// keep the unlocks.
    /// </summary>
    void Awake()
    {
        if (playerPrefz.once)
            return;
        playerPrefz.once = true;
        playerPrefz.unlockCars[0] = true;
        playerPrefz.unlockCars[1] = false;
        playerPrefz.unlockCars[2] = false;
    }



    /// <summary>
    /// Marks the car unlocked, then changeCar swaps the video button for the next button.
    /// </summary>
    public void afterVideo(int current)

	{

		playerPrefz.unlockCars[current] = true;

		changeCar ();

	}

	void Start () 

	{

        AdsManagerZ.ShowBanner();
		current_CAR = playerPrefz.getCar ();

		

		changeCar ();

	}

 

	// Update is called once per frame

	void Update () 

	{

 

	}

 

	public int STATE_GAR = 0;

 

	/// <summary>
	/// The wrap is hard-coded to three cars, whatever the length of vehicle or the child count of
	/// CAR_; for example, stepping left from 0 gives 2.
	/// </summary>
	public void left()

	{

            current_CAR--;

            if (current_CAR < 0)

            {

                current_CAR = 2;

            }

            

            print("left");

            changeCar();

    }

 

	public void right()

	{

            current_CAR++;

            if (current_CAR > 2)

            {

                current_CAR = 0;

            }

            print("right");

            changeCar();

    }

 

	/// <summary>
	/// Activates only the child of CAR_ whose index equals current_CAR, saves that index, fills the
	/// stat bars from speedSetting, and shows next for an unlocked car or the video button for a
	/// locked one. If current_CAR has no matching child, every child is hidden and nothing is
	/// saved.
	/// </summary>
	void changeCar()

	{

        print("changeCar"+ current_CAR);

 

        for (int i = 0; i < CAR_.transform.childCount; i++)

		{

			if(i==current_CAR)

			{

				CAR_.transform.GetChild(i).gameObject.SetActive(true);

				

				playerPrefz.setCar (current_CAR);

 

				engine_.fillAmount = speedSetting [current_CAR].engine;

				speed_.fillAmount = speedSetting [current_CAR].speed;

				steering_.fillAmount = speedSetting [current_CAR].steering;



					if(playerPrefz.unlockCars[current_CAR])

					{

						next_button.SetActive (true);

						video_button.SetActive (false);

					}

					else

					{

						next_button.SetActive (false);

						video_button.SetActive (true);

					}

				 

			}

			else

			CAR_.transform.GetChild(i).gameObject.SetActive(false);

		}

	}

 

 

	void set1_disable()

	{

		setting1.setting1.SetActive (false);

		setting1.leftB.SetActive (false);

		setting1.rightB.SetActive (false);

 

	}

 

	void set1_enable()

	{

		setting1.setting1.SetActive (true);

		setting1.leftB.SetActive (true);

		setting1.rightB.SetActive (true);

 

	}

	/// <summary>
	/// At stage 0 this loads the previous scene by build index; at stage 1 it restores the car
	/// picker and the camera position. The decrement is clamped, so the stage never drops below 0.
	/// </summary>
	public void back()

	{

		if (STATE_GAR == 0) {

			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);

		} else if (STATE_GAR == 1) {

			set1_enable ();

			cam.transform.localPosition = new Vector3 (-0.82f,0,-4.22f);

 

			setting2.SetActive (false);

		}

		 

 

		STATE_GAR--;

 

		if (STATE_GAR < 0) {

			STATE_GAR = 0;

		}

	}

 

 

	/// <summary>
	/// Stage 0 hides the car picker, colours the paint swatches, moves the camera and shows
	/// setting2; stage 1 shows the main canvas and sends SHOW_AD. STATE_GAR rises on every call, so
	/// later presses reach neither branch.
	/// </summary>
	public void next()

	{

 

		if (STATE_GAR == 0) {

			set1_disable ();

 

			paintUI_func();

			cam.transform.localPosition = new Vector3 (0,0,-4.22f);

            setting2.SetActive (true);

		} 

		else if (STATE_GAR == 1) {

            mainCanvas.SetActive(true);

            FindObjectOfType<LevelSelection>().SendMessage("SHOW_AD");

        }

 

 

		STATE_GAR++;

 

	}

 

 

	GameObject [] tires_c;

 

	/// <summary>
	/// Applies tyre choice x to every object tagged _wheel; each one needs a custom_options_prefs
	/// component.
	/// </summary>
	public void tyre_j(int x)

	{

		tires_c = GameObject.FindGameObjectsWithTag ("_wheel");

		for (int i = 0; i < tires_c.Length; i++) {

 

			tires_c[i].GetComponent<custom_options_prefs> ().tyre_j (x);

 

 

		}

	}

 

	GameObject body1;

 

	public void paint_j(int x)

	{

		body1 = GameObject.FindGameObjectWithTag ("_body");

 

		body1.GetComponent<custom_options_prefs> ().paint_j (x);

	}

 

/// <summary>
/// Copies the body's p_color entries into the swatch images in order, so p_color needs at least as
/// many entries as paintIm.
/// </summary>
void paintUI_func()

	{

		body1 = GameObject.FindGameObjectWithTag ("_body");

		print("body name    "+body1);

		for (int i = 0; i < paintIm.Length; i++) {

			paintIm [i].color = body1.GetComponent<custom_options_prefs> ().p_color [i];

		}

	}

 

	public void ShowVideo()

	{

		adsController.instance.showRewardedVideo ();

	}

 

	/// <summary>
	/// Called after the rewarded video finishes; it unlocks the car currently on display.
	/// </summary>
	public void ShowVideoReward()

	{

		afterVideo (current_CAR);

	}

 

}
