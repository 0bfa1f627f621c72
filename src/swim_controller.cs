/*
 * Drives the player swimmer in physics steps. It moves forward at a speed picked from boost or run
 * input, turns and pitches from the input axes, and drains a breath bar while in water. Breath
 * ticks are paced by underBool: check_breath_bar sets it, and a delayed Invoke clears it. Draining
 * a full bar reports drowning once.
 */
using UnityEngine;
using System.Collections;

public class swim_controller : MonoBehaviour
{
	public UnityEngine.UI.Image BREATH_BAR;
	/// <summary>
	/// These flags are static, so other scripts can force sprint or run for every instance,
	/// alongside the buttons.
	/// </summary>
	public static bool boast;
	public static bool acc;
	bool underBool;
	/// <summary>
	/// Set to 3 while sprinting and to 1 at normal speed; running leaves it unchanged.
	/// </summary>
	public static int STATE = 0;
	
	public float BREATH_meter_full = 10.0f;
	float BREATH_meter_current = 10.0f;
	public float underWaterStamina = 20f; // underWater stamina in seconds

	public float Horizontal_speed;
    public float Vertical_speed;
	public bool IN_WATER = true;
	public float normal_speed = 0.1f;
	public float run_speed = 0.1f;
	public float sprint_speed = 0.1f;
	// Use this for initialization
	void Start ()
    {
		BREATH_meter_current = BREATH_meter_full;
		int res = LevelSelection.JET % 3;
		// C# % keeps the sign of JET, so a negative remainder is shifted by 300, a multiple of 3.
		// For example, -4 gives -1, then 299, then 2.
		if(res<0)
			res+=300;
		res%=3;

		// A remainder of 1 keeps the base speeds, 2 scales run and sprint by 1.2, and 0 scales
		// them by 1.4.
		if (res == 1) {
		} else if (res == 2) {
			print("second");
			run_speed *= 1.2f;
			sprint_speed *= 1.2f;
		} else if (res == 0) {
			print("third");
			run_speed *= 1.4f;
			sprint_speed *= 1.4f;
		}
	}
    public void forward_movement()
    {
		if (Input.GetButton ("boast") || boast)
        {
			if (STATE != 3) {
				STATE = 3;
			}
			// Translate scales by Time.timeScale, not deltaTime, so distance is fixed per physics
			// step.
			this.gameObject.transform.Translate (Vector3.forward*Time.timeScale*sprint_speed);
		}
		else if (Input.GetButton ("run") || acc)
        {
			this.gameObject.transform.Translate (Vector3.forward * Time.timeScale * run_speed);
		}
		else
        {
			if (STATE != 1) {
				 STATE = 1;

				// The swim animation is played only on entering state 1, not on every step.
				gameObject.transform.GetComponentInChildren<Animator> ().Play ("swim");
				}
			this.gameObject.transform.Translate (Vector3.forward*Time.timeScale*normal_speed);
		}
    }

	void Update1(){
		Quaternion newRot =Quaternion.LookRotation(Camera.main.transform.forward,Camera.main.transform.up);
		newRot.z=0f;
		transform.rotation = Quaternion.Lerp(transform.rotation,newRot,0.2f);
	}

	bool barF;

	Quaternion r;
	void FixedUpdate ()
    {
		if (GamePlayController.PRO_CONTROL) {
			forward_movement ();
		}
		if (!underBool)
        {
			check_breath_bar();
			
		}
		check_input ();

	}
	bool dead=false;
	void check_breath_bar(){
		underBool = true;
		if(IN_WATER &&!barF){
			BREATH_BAR.fillAmount-=0.01f;
			// dead keeps death from being called more than once.
			if(BREATH_BAR.fillAmount<0.05f&&!dead){
				dead = true;
				death();
			}
				
		}
		else if(!barF){
			// barF keeps the bar from draining or starting a second refill while a refill runs.
			StartCoroutine(barFill());
		}
		// At 20 seconds of stamina a tick comes every 0.2 s, losing 0.01 each time, so a full bar
		// falls below 0.05 after about 19 s.
		Invoke ("restore_under_bool", underWaterStamina / 100f);
	}
	IEnumerator barFill(){
		barF = true;
		for(int i = 0;i<100;i++){
			yield return new WaitForSeconds(0.001f);
			BREATH_BAR.fillAmount+=0.01f;
			if(BREATH_BAR.fillAmount>=0.99f)
				break;
		}
		barF = false;
	}
	void restore_under_bool(){
		underBool = false;
	}

    void check_input (){
		check_input_Horizontal ();
        check_input_Vertical();
    }
	void check_input_Horizontal(){
		r = gameObject.transform.rotation;
		if (Input.GetAxis ("Horizontal") > 0.0f) {
			transform.localEulerAngles = transform.localEulerAngles + Vector3.up * Time.timeScale * Horizontal_speed;
			
		} else if (Input.GetAxis ("Horizontal") < 0.0f) {
			transform.localEulerAngles = transform.localEulerAngles - Vector3.up * Time.timeScale * Horizontal_speed;
			
		} else {
		}
	}


    void check_input_Vertical()
    {
        float currentXRotation = transform.localEulerAngles.x;
        // localEulerAngles.x runs from 0 to 360. Values above 270 are mapped below zero, so 350
        // reads as -10, and the pitch is only changed while it is under 70 or over -40.
        if(currentXRotation > 270f)
        {
            currentXRotation -= 360f;
        }
        if (Input.GetAxis("Vertical") > 0.0f && currentXRotation < 70f)
        {
            transform.localEulerAngles = transform.localEulerAngles + Vector3.right * Time.timeScale * Vertical_speed;
        }
        else if (Input.GetAxis("Vertical") < 0.0f && currentXRotation > -40f)
        {
            transform.localEulerAngles = transform.localEulerAngles - Vector3.right * Time.timeScale * Vertical_speed;
        }
        else
        {
        }
    }

	void death(){
		// Needs a scene object named GameController that carries a GamePlayController.
		GameObject.Find("GameController").GetComponent<GamePlayController>().Failed("Player is drowned in the ocean! \n Start over by pressing the RESTART button");
	}
}
