/*
 * Drives a simple chase-and-attack enemy on every physics step. When the target is closer than
 * checkDistance, the enemy stops its NavMeshAgent, turns to face the target and attacks. Otherwise
 * it chases through the agent, or idles if NOT_NAVMESH_ is set. An enemy tagged "effected" only
 * halts and hides its muzzle flash. The armyMan type also fires a raycast from bullet_origin that
 * damages a Player collider through health_script. BC_OFF and BC_ON toggle the attack collider BC,
 * and DEAD notifies the level once and stops all further behaviour.
 */
using UnityEngine;
using UnityEngine.AI;


public class enemy_controller : MonoBehaviour {
	
	public enum etypes{
		none,
		barghest,
		mutant,
		ant,
		scorpion,
		policeMan,
		armyMan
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
	public float stoppingDistance1 = 10f;
	public float attack_after_time = 1f;
	public bool NOT_NAVMESH_;
	bool isDead=false;
	bool attack_bool = false;

	public bool SIEZE_FIRE;
	RaycastHit hitInfo;
	public Transform bullet_origin;
	public GameObject muzzleFlash;

	/// <summary>
	/// Disables the attack collider after a hit and schedules it back on attack_after_time seconds
	/// later, so one contact is not counted many times; once dead, nothing is rescheduled.
	/// </summary>
	public void BC_OFF()
	{
		BC.GetComponent<BoxCollider> ().enabled = false;

		if(!isDead)
			Invoke ("BC_ON",attack_after_time);

	}
	public void BC_ON()
	{
		// This check matters because an Invoke scheduled before death can still fire after it.
		if(!isDead)
			BC.GetComponent<BoxCollider> ().enabled = true;

	}



	public void DEAD()
	{
		// The guard makes the level notification and death animation happen only on the first
		// call.
		if(!isDead){
			
			// On level 5 the final room is told to recount enemies; on other levels the first
			// child of this enemy's parent must carry a mapInBox.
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

		// A target assigned in the inspector is kept; otherwise the hero's player transform is
		// used.
		if (!target)
			target = heroStates.player.transform;


}

	public bool DEBUG_BOOL;




	void FixedUpdate () {

		if(!isDead)
			mechanism_attacks ();

	}
	void idleF(){
		attack_bool = false;
		anim.SetBool ("run", false);
		anim.SetBool ("attack", false);
		if(muzzleFlash)
			muzzleFlash.SetActive (false);
	}
	void attackF(){

		if(! attack_bool){
			anim.Play("attack");
			attack_bool = true;
		}

		anim.SetBool ("run", false);
		anim.SetBool ("attack", true);

		// canFire is reset by canFireTrue 0.4 s later, so a soldier fires at most about 2.5 shots
		// per second, each dealing damage with multiplier 4.
		if(ENEMY_TYPE == etypes.armyMan && canFire && tag != "effected" && !SIEZE_FIRE){
			muzzleFlash.SetActive(true);
			canFire = false;
			bullet_origin.LookAt (target);


			if(Physics.Raycast(bullet_origin.position,bullet_origin.transform.forward,out hitInfo))
			{
				if(hitInfo.collider.tag=="Player")
				{
					hitInfo.collider.gameObject.GetComponent<health_script> ().DECREASE_PROCEDURE (4f);

				}

			}


			Invoke("canFireTrue",0.4f);

		}
		else if(tag == "effected" && muzzleFlash){
			muzzleFlash.SetActive(false);
		}


	}

	bool canFire = true;
	void canFireTrue(){
		canFire = true;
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
		// canPlayRun limits forced restarts of the run clip to one per second, and the clip is
		// skipped if already playing, so it is not restarted every step.
		if(canPlayRun)
		{
			canPlayRun = false;
			if(!anim.GetCurrentAnimatorStateInfo(0).IsName("run"))
				anim.Play("run");
			Invoke("canPlayRunTrue",1f);
		}

		if(muzzleFlash){
			muzzleFlash.SetActive(false);
		}

    }
	
	void canPlayRunTrue(){
		canPlayRun = true;
	}


	
	void mechanism_attacks(){



		if(tag == "effected"){
			if(!NOT_NAVMESH_){
				navAgent.Stop();
			}

			if(muzzleFlash){
				muzzleFlash.SetActive(false);
			}
		}
		else{

			float targetDistance = Vector3.Distance(transform.position,target.position);


			// Inside checkDistance the agent is halted before attacking, so the enemy does not
			// keep pushing into the target while swinging.
			if(targetDistance < checkDistance ){

				if(!NOT_NAVMESH_){
					navAgent.Stop ();
				}

				transform.LookAt(target);
				attackF();


			}//start chase
			else {

				if(!NOT_NAVMESH_){
					navAgent.Resume ();
					navAgent.SetDestination (target.position);

					runF ();

				}
				else{
					idleF();
				}

			}
		}
	}


	public void setMuzzleFlash(bool b){
		if(muzzleFlash)
			muzzleFlash.SetActive(b);
	}
}
