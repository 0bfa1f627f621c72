/*
 * An AI swimmer that moves forward at a random level-based speed and steers through a looping list
 * of waypoints. It also keeps a breath value that drains on a self-rescheduling timer while in
 * water. Awake gives the model per-instance random-coloured materials. When breath is under half
 * and the next point is more than 20 units away, it pitches toward -40 degrees instead of steering
 * to the point.
 */
using UnityEngine;

public class swim_controller_AI : MonoBehaviour
{
	
	public GameObject present_level;
	public Transform[] points_list;
	/// <summary>
	/// Index of the waypoint being steered to; it wraps to 0 after the last one.
	/// </summary>
	int current_index = 0;
	/// <summary>
	/// True from reaching a point until one second after the index advances, so one arrival is
	/// counted once.
	/// </summary>
	bool pointB;
	
	public float BREATH_meter_full = 10.0f;
	float BREATH_meter_current = 10.0f;
	public float underWaterStamina = 40f;		// underWater stamina in seconds

	[Range(0f,1f)]
	public float BREATH_BAR;
	float mainSpeed;

	public bool IN_WATER = true;
	public float normal_speed = 0.1f;
	public float run_speed = 0.1f;
	public float sprint_speed = 0.1f;
	public float turn_delay_time=1f;
	public float turn_lerp_time=1f;
	float turnPoint=5f;
	[System.Serializable]
	public class COLR{
		public Shader shader;
		public Material basic;
		public Material jet;
		public Material basicNew,jetNew;
		Color temp;

		/// <summary>
		/// Copies the assigned materials so that recolouring one swimmer leaves other users of the
		/// source materials unchanged.
		/// </summary>
		public void init(){
			if(basic)
				basicNew = new Material(basic);
			if(jet)
				jetNew = new Material(jet);
		}
		public Material getColorBasic(){
			return basicNew;
		}

		public Material getColorJet(){
			return jetNew;
		}
	}
	public COLR clr;
	public void init1(){
		// The integer overload of Random.Range excludes 255, so each channel is 1 to 254, or about
		// 0.004 to 0.996 after dividing.
		float r = UnityEngine.Random.Range(1,255);
		float g = UnityEngine.Random.Range(1,255);
		float b = UnityEngine.Random.Range(1,255);

		float r1 = UnityEngine.Random.Range(1,255);
		float g1 = UnityEngine.Random.Range(1,255);
		float b1 = UnityEngine.Random.Range(1,255);
		if(clr.basic)
			clr.basic.color = new Color(r/255,g/255,b/255);
		if(clr.jet)
			clr.jet.color = new Color(r1/255,g1/255,b1/255);
	}

	public void changeColor(Material m){
		float r = UnityEngine.Random.Range(1,255);
		float g = UnityEngine.Random.Range(1,255);
		float b = UnityEngine.Random.Range(1,255);

		if(m)
			m.color = new Color(r/255,g/255,b/255);
	}
	public GameObject newG;

	void Awake()
    {
		BREATH_meter_current = BREATH_meter_full;
		clr.init();
		// Expects child 1, and that child's child 0, to carry MeshRenderers.
		if(clr.getColorBasic())
			gameObject.transform.GetChild(1).GetComponent<MeshRenderer>().material = clr.getColorBasic();
		
		if(clr.getColorJet())
		gameObject.transform.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().material = clr.getColorJet();
		
		changeColor(gameObject.transform.GetChild(1).GetComponent<MeshRenderer>().materials[0]);
		changeColor(gameObject.transform.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().materials[0]);
	}
	// Use this for initialization
	void Start ()
    {
		underWaterStamina = UnityEngine.Random.Range(26f,47f);
		check_breath_bar ();
		// Levels up to 3 draw speed from 0.23 to 0.28, up to 7 from 0.24 to 0.336, and higher
		// levels from 0.26 to 0.392.
		if(playerPrefz.getCurrentLevel()<=3)
		mainSpeed = UnityEngine.Random.Range(.23f,.28f);
		else if(playerPrefz.getCurrentLevel()<=7)
		mainSpeed = UnityEngine.Random.Range(.24f,.336f);
		else
		mainSpeed = UnityEngine.Random.Range(.26f,.392f);
		// After one second the shared waypoint list replaces the inspector one. FixedUpdate
		// indexes points_list, so whichever list is current must hold at least one point.
		Invoke("listDef",1f);
	}
	void listDef(){
		points_list = AI_POINTS.points_list_static;
	}

    public void forward_movement()
    {

		this.gameObject.transform.Translate (Vector3.forward * Time.timeScale * mainSpeed);
    }
int fcount=0;

	void Update1(){
	}
	bool underBool;
	void FixedUpdate ()
    {
		
		if(GamePlayController.AI_CONTROL){
		fcount++;

		forward_movement ();
			float pointDistance = Vector3.Distance(transform.position,points_list[current_index].position);
			if( pointDistance < 5f && !pointB){
				pointB = true;
				reset_turn ();
				
			}
			// Steering runs only on every fifth physics step.
			if(fcount%5==0){
			if(pointDistance>20f&&BREATH_BAR<.5f){
				
				transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(new Vector3(-40,transform.localEulerAngles.y,0)),turn_lerp_time);

			}else{
			if(!newG)
			{
				// A child helper at the swimmer's origin looks at the target, and its rotation
				// becomes the goal that the swimmer blends toward by 0.2 to 0.3 each time.
				newG = new GameObject();
				newG.name = "newG";
			}
			newG.transform.parent = gameObject.transform;
			newG.transform.localPosition = Vector3.zero;
			newG.transform.LookAt(points_list[current_index]);
				turn_lerp_time = UnityEngine.Random.Range(.2f,.3f);
			transform.rotation = Quaternion.Lerp(transform.rotation,newG.transform.rotation, turn_lerp_time);
			}
			}
		}
	}

	void reset_turn(){
		turn_delay_time = UnityEngine.Random.Range(.01f,.3f);
		// Advances the waypoint after a random delay of 0.01 to 0.3 s, then reset_turn3 clears
		// pointB one second later.
		Invoke("reset_turn2",turn_delay_time);
	}
	void reset_turn2(){
		if(current_index >= points_list.Length-1){
			current_index = 0;
		}
		else
			current_index++;
		Invoke("reset_turn3",1f);
	}
	void reset_turn3(){
		pointB = false;
	}

	void check_breath_bar()
    {
		underBool = true;
		if (IN_WATER)
        {
			BREATH_BAR -= 0.01f;
			
			if (BREATH_BAR < 0.05f)
            {
			}
		}
		else
        {
			BREATH_BAR = 1f;
		}
		// Reschedules itself every underWaterStamina/100 seconds. At 40 seconds of stamina, it
		// drops 0.01 each 0.4 s, and out of water it refills to 1 at once. The value is not
		// clamped, so it keeps falling below zero.
		Invoke ("check_breath_bar", underWaterStamina / 100f);
	}
	void restore_under_bool(){
		underBool = false;
	}
}
