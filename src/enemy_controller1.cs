/*
 * Implements an enemy that guards its spawn point, BASE_POSITION, and always targets the hero.
 * ANIM_STATE works as a two-mode state machine. In idle, the enemy walks home and waits, engaging
 * once the target comes within attackDistance of the base. In attack, it chases until within
 * checkDistance of the target and then attacks. A leash check runs first on every physics step and
 * sends the enemy home whenever it or the target is too far away.
 */
using UnityEngine;
using UnityEngine.AI;


public class enemy_controller1 : MonoBehaviour {

	public enum etypes{
		none,
		barghest,
		mutant,
		ant,
		scorpion,
		policeMan
	}
	public etypes ENEMY_TYPE;

	public enum animStates{
		idle,
		run,
		attack,
		death
	}
	public animStates ANIM_STATE;



	Animator anim;
	NavMeshAgent navAgent; 

	public Transform target;
	Vector3 BASE_POSITION;
	
	public GameObject BC;//fot multiple attacks


	public float checkDistance = 10f;
	public float attackDistance = 10f;
	public float stoppingDistance1 = 10f;
	public float attack_after_time = 1f;
	bool isDead=false;
	bool attack_bool = false;


	public void BC_OFF()
	{
		BC.GetComponent<BoxCollider> ().enabled = false;

		if(!isDead)
			Invoke ("BC_ON",attack_after_time);

	}
	public void BC_ON()
	{
		if(!isDead)
			BC.GetComponent<BoxCollider> ().enabled = true;
			
	}

	
	
	public void DEAD()
	{
		if(!isDead){
			
			if(playerPrefz.getCurrentLevel() != 5)
				transform.parent.GetChild(0).GetComponent<mapInBox>().OPEN_NOW();
			else
				GameObject.Find("final_room_1").GetComponent<finalRoom>().checkEnemy();
			
			

			BC.GetComponent<BoxCollider> ().enabled = false;
			ANIM_STATE = animStates.death;
			deathF ();
			isDead = true;

			if(GetComponent<BoxCollider> ()){
				GetComponent<BoxCollider> ().enabled = false;
			}
		}
	}



void Start () {
		BASE_POSITION = transform.position;

		anim = GetComponent<Animator>();
		if(!anim)
		{
			anim = GetComponent<Animator>();
		}

		navAgent = GetComponent<NavMeshAgent>();
		
		target = heroStates.player.transform;
		// This stopping distance applies to every destination, both home and the target.
		navAgent.stoppingDistance = stoppingDistance1;


}

	public bool DEBUG_BOOL;
	

	
	
	void FixedUpdate () {

		if(!isDead)
			mechanism ();

	}
	void idleF(){
		attack_bool = false;
		anim.SetBool ("run", false);
		anim.SetBool ("attack", false);
	}
	void attackF(){

		if(! attack_bool){
			anim.Play("attack");
			attack_bool = true;
		}

		anim.SetBool ("run", false);
		anim.SetBool ("attack", true);
	}
    void deathF()
    {
		attack_bool = false;
		anim.SetBool ("run", false);
		anim.SetBool ("attack", false);
		anim.SetBool ("death", true);

		anim.Play("death");
    }


	
	bool canPlayRun=true;
    void runF()
    {
		attack_bool = false;
		anim.SetBool ("run", true);
		anim.SetBool ("attack", false);
		if(canPlayRun)
		{
			canPlayRun = false;
			if(!anim.GetCurrentAnimatorStateInfo(0).IsName("run"))
				anim.Play("run");
			Invoke("canPlayRunTrue",1f);
		}
    }
	
	void canPlayRunTrue(){
		canPlayRun = true;
	}
	
	void mechanism(){
		
		
		float baseDistance = Vector3.Distance(transform.position,BASE_POSITION);
		float targetDistance = Vector3.Distance(transform.position,target.position);
		
		// Leash rule: if the enemy is more than attackDistance from its base, or the target is
		// more than attackDistance from the enemy, it heads home and drops to idle. Because this
		// runs before the state checks, the idle branch below can re-engage in the same step.
		if((baseDistance > attackDistance || targetDistance > attackDistance)){


			runF();
			navAgent.Resume ();
			navAgent.SetDestination (BASE_POSITION);

			ANIM_STATE= animStates.idle;
			}
			
			if(ANIM_STATE ==animStates.idle){

				float targetBaseDistance = Vector3.Distance(BASE_POSITION,target.position);

				if(targetBaseDistance < attackDistance){
			
					navAgent.Resume ();

					ANIM_STATE = animStates.attack;
					 }else{
						
					// Within 3 units of base the enemy stops and idles; farther away it keeps
					// walking home.
					if(baseDistance < 3)
					{
						idleF();
						navAgent.Stop ();
					}
					
				}
			}else if(ANIM_STATE == animStates.attack){
					

				
				
				
				if(targetDistance < attackDistance){

					if(DEBUG_BOOL)
						print (targetDistance);

					// Example with attackDistance 10 and checkDistance 4: a target 7 units away is
					// chased, one at 3 units is attacked, and one at 12 ends the engagement. With
					// both left at their default of 10, only the attack branch can be reached
					// here.
					if(targetDistance > checkDistance){
							runF();
						navAgent.Resume ();
						navAgent.SetDestination(target.position);
						}else{
						navAgent.Stop ();
						transform.LookAt(target);
						attackF();
							}

					}else{

					runF();
					ANIM_STATE = animStates.idle;
					navAgent.SetDestination(BASE_POSITION);


					}



			}
		
}
}
