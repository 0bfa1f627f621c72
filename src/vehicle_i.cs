/*
 * Every fifth physics step, casts a sphere of radius 2 up to 6 units ahead and pauses the hoMove
 * path follower on any hit; otherwise it resumes 0.3 s later.
 */
using UnityEngine;

public class vehicle_i : MonoBehaviour {
	RaycastHit hit;

	public hoMove ho ;
	int count;
	// Use this for initialization
	void Start () {
		
	}
	

	void FixedUpdate () {
		count++;
		if(count%5 == 0){
			
			if(Physics.SphereCast(transform.position, 2,transform.forward,out hit,6)){
				ho.Pause ();
				
			}
			else{
			Invoke("res",0.3f);
				
				
			}
		}
		
		
	}
	void res(){
		ho.Resume();
	}

}
