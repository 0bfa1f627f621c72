/*
 * Tracks health for the player car and for enemy vehicles, taking damage from collisions and
 * triggers, and shows it in an Image fill and a scaled cube. DECREASE_PROCEDURE is the shared
 * damage path. The protagonist loses decrease_rate times the given multiplier, while others lose
 * decrease_rate times player_controller.FORCE_MULTIPLIER. At zero, the protagonist spawns wreck
 * effects, loses control and fails the level after 4 s. An enemy instead goes through dead_car,
 * which wrecks its look, briefly slows time and counts toward the win check. The flags machine,
 * AERO and Protagonist choose which collision rules apply.
 */
using UnityEngine;
using UnityEngine.UI;

public class health_script : MonoBehaviour {



	public Image HEALTH_BAR;
	public GameObject HEALTH_Cube;


	
	public float total_health = 10f;
	public float current_health = 10f;
	public float decrease_rate = 10f;
	
	
	
	public bool Protagonist;

public bool machine;
     /// <summary>
     /// Gates generic collision damage to one hit per second; decRes clears it.
     /// </summary>
     bool decOnce = true;
	GameObject sound;
	bool soundB;
	hoMove ho;
	bool canAttackENEMY = true;
	
	void Start () {
		ho = transform.parent.GetComponent<hoMove>();
		map = transform.parent.GetComponent<MapMarker>();
		
		// Health always starts full, replacing any current_health set in the inspector.
		current_health = total_health;
		sound = GameObject.Find("whoosh");
	}

public GameObject dead_parts;

	public int index_mat;
	public Renderer rend;
	public Shader mat_shad;
	public Color mat_colr;
	



	MapMarker map;
	

	public bool isDead = false;

	void dead_car()
	{
		// Invoke runs on scaled time, so at 0.3 the one-second timeResume delay lasts about 3.3
		// real seconds.
		Time.timeScale = 0.3f;
		isDead = true;
		current_health = 0;

		if(ho)
			ho.Stop();

		dead_parts.SetActive(true);

		HEALTH_Cube.transform.localScale = Vector3.zero;

		Material deadMaterial =new Material(mat_shad);

		deadMaterial.color = mat_colr;

		// Renderer.materials returns a copy of the array, so the edited array must be assigned
		// back for the swap to show.
		Material [] mats = rend.materials;
		mats[index_mat] = deadMaterial;
		rend.materials = mats;

		// Clearing every constraint lets the wreck roll and tumble freely.
		GetComponent<Rigidbody>().constraints = 0;


		GetComponent<Rigidbody>().mass = 100f;

		transform.localScale = new Vector3(transform.localScale.x,transform.localScale.y/1.2f,transform.localScale.z);

		if(map)
			map.isActive = false;

		Invoke("timeResume",1f);



		GamePlayController.ENEMIES_DEAD++;
		GameObject.Find("GameController").GetComponent<GamePlayController>().CheckWin();



	}
	void timeResume(){
		Time.timeScale = 1;

	}
	public bool AERO;
	void Update () {

	}

	public GameObject playerDest;
	void OnCollisionEnter(Collision other)
	{

		if(Protagonist && AERO)
		{
			if(other.collider.tag.CompareTo("ENEMY")==0)
			{
				DECREASE_PROCEDURE(1f);
			}

			else if(other.collider.tag.CompareTo("rock")==0)
			{
				other.collider.gameObject.SetActive(false);
				DECREASE_PROCEDURE(1f);
			}
			else if(other.collider.tag.CompareTo("moon")==0)
			{
				DECREASE_PROCEDURE(1000f);
			}
			else if(other.gameObject.layer != 9)
			{
				print(other.gameObject.name);
				DECREASE_PROCEDURE(10f);
			}
		}
		else 
		{
			// Outside flying-protagonist mode, any collision costs at most one hit per second.
			if(decOnce)
			{
				decOnce = false;
				DECREASE_PROCEDURE(1f);
				Invoke("decRes",1f);
			}
			
		}

	}
	void decRes(){
		decOnce = true;
	}


	

	void OnTriggerEnter(Collider other){

		// The checks run in priority order: machine first, then AERO, then Protagonist, and
		// otherwise the enemy rules.
		if(machine)
			GameObject.Find("final_room_1").GetComponent<finalRoom>().endMachine();
		else

		if(AERO){
			if(other.tag == "water" )
				GameObject.Find("GameController").GetComponent<GamePlayController>().Failed("Flying Car Drowned!");
		
		}
		else	if(Protagonist)
			{  
				PLAYER_DEC(other);
				
			}
		else 
			{

				if(other.tag == "Player"){
					
					DECREASE_PROCEDURE(1f);

					
				}
				
				else if(other.tag == "hammer" && !isDead )
				{

					dead_car();
				}
				
				
			}
		


	}

	void soundBT()
	{
		soundB = true;
	}

	void PLAYER_DEC(Collider other)
	{
		

		
		if(other.tag.CompareTo("ENEMY")==0)
		{
			print(gameObject);


					DECREASE_PROCEDURE(1f);

					if(other.transform.parent.GetComponent<enemy_controller>())
						other.transform.parent.GetComponent<enemy_controller>().BC_OFF();

			
		}
		else if(other.tag == "ENEMY1"){

			{
				DECREASE_PROCEDURE(2f);

				if(other.transform.parent.GetComponent<enemy_controller>())
					other.transform.parent.GetComponent<enemy_controller>().BC_OFF();

			}
		}
		
		else if(other.tag== "final1"){

			GameObject.Find("final_room_1").GetComponent<finalRoom>().Start1();
			other.gameObject.SetActive(false);
		}


	}

	void ENEMY_DEC(Collider other)
	{

		if(other.tag.CompareTo("AXE")==0 && canAttackENEMY)
		{
			DECREASE_PROCEDURE(1f);
			canAttackENEMY = false;

			Invoke("canAttackENEMYTrue",0.5f);
		}
		
	}

	void canAttackENEMYTrue(){
		canAttackENEMY = true;
	}


	public void DECREASE_PROCEDURE(float mul)
	{

		// For enemies the mul argument is ignored. Example with decrease_rate 10 and total_health
		// 10: one protagonist hit with mul 1 leaves 0 health and kills it.
		if(!Protagonist)
		current_health = current_health - decrease_rate * player_controller.FORCE_MULTIPLIER;
		else 
		current_health = current_health - decrease_rate * mul;
		

		// Anything at or below 0.1 counts as dead; isDead stops the death sequence from running
		// twice.
		if(current_health <= 0.1f && !isDead)
		{

			isDead = true;
			current_health = 0;
			if(Protagonist)
			{
				Instantiate(playerDest,transform.position,transform.rotation);
				Instantiate(playerDest,transform.position,transform.rotation);

				if(GetComponent<RCC_CarControllerV3>())
				transform.GetComponent<RCC_CarControllerV3>().canControl = false;


				Invoke("fail",4f);


			}else{
				dead_car();

			}
		}
		if(HEALTH_BAR)
			HEALTH_BAR.fillAmount = current_health / total_health;
		
		if(HEALTH_Cube)
		{
			Vector3 barScale = HEALTH_Cube.transform.localScale;
			
			// The cube's x scale tracks the health fraction, e.g. 5 of 10 gives 0.5.
			HEALTH_Cube.transform.localScale = new Vector3(current_health /total_health ,barScale.y,barScale.z);
		}
		

		if(Protagonist && GetComponent<player_controller>() ){
			GetComponent<player_controller>().DAMAGE1();
			
		}
	}


	void fail(){
		GameObject.Find("GameController").GetComponent<GamePlayController>().Failed("Player Car Destroyed!");
	}
}
