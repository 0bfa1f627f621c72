/*
 * Switches the player between walking and driving when F or the "b4" button is pressed. Each
 * switch has an immediate half in callME and a delayed finish, afterSit after 2 s or afterUtar
 * after 1.4 s, while a door camera shows. Each half cancels the other's pending finish, so quick
 * toggling never applies a stale one. current records the mode, 0 on foot and 1 in the car. The
 * camera target and its framing change with the mode.
 */
using UnityEngine;
using CnControls;

public class managerPlayerState : MonoBehaviour {

	public MapCanvasController mcc;
	public VehicleCamera vc;

		
	public GameObject human;
	public GameObject car;

	public Transform carRefPos;

	int current ;


	//modes
	public GameObject doorCamera;
	public GamePlayController gpc;

	public float timeToRecover = 1.0f;
	bool switching = false;

	[System.Serializable]
	public struct alpha {
		public int i;
		public float distance;
		public float height;
		public float xAngle;
	}
	public alpha carSetting;
	public alpha humanSetting;


	void Start () {
		
	}
	void Update(){
		// switching blocks a second toggle until timeToRecoverF runs, so a held or repeated F / b4
		// press cannot start a new switch while the previous one is still in its delayed phase.
		if (Input.GetKeyDown (KeyCode.F) && !switching || CnInputManager.GetButtonDown("b4") && !switching) {
			switching = true;
			print (1);
			callME ();
			Invoke ("timeToRecoverF",timeToRecover);

		}
		

	}

	void timeToRecoverF(){
		switching = false;
	}
	void vcSettings(alpha setting){
		vc.distance = setting.distance;
		vc.height = setting.height;
		vc.Angle = setting.xAngle;

	}


	void callME()
	{

		if(current==0)
		{
			//Sit In Car
			CancelInvoke ("afterUtar");
			doorCamera.SetActive(true);
			current =1;
			// The human is parked at the car's reference point while it stays visible during the
			// entry delay.
			human.transform.position = carRefPos.position;
			human.transform.rotation = carRefPos.rotation;
			human.GetComponent<player_multiples> ().carEnter ();

			vc.target = car.transform;
			vcSettings (carSetting);

			Invoke ("afterSit",2);
			
		}
		else
		{
			//UNSIT from the CAR
			CancelInvoke ("afterSit");
			utar();

			doorCamera.SetActive(true);


			human.GetComponent<CharacterController>().enabled= true;


			Invoke ("afterUtar", 1.4f);

			// The car's physics is frozen and its controls disabled at once while the human steps
			// out.
			car.GetComponent<Rigidbody>().isKinematic = true;
			car.GetComponent<RCC_CarControllerV3>().canControl = false;
			current = 0;


			vc.target = human.transform;
			vcSettings (humanSetting);


		}

	}

	/// <summary>
	/// Runs 2 seconds after entering, unless leaving cancels it first.
	/// </summary>
	void afterSit(){
		doorCamera.SetActive(false);

		// The car becomes drivable only after the delay, as the human is hidden; playerMode 2
		// marks driving for the UI.
		car.GetComponent<Rigidbody> ().isKinematic = false;
		car.GetComponent<RCC_CarControllerV3> ().canControl = true;

		human.SetActive (false);
		mcc.ChangeTarget (car.transform);
		GamePlayUIController.playerMode = 2;
		gpc.gpuiScript.ShowControls ();

		pickupButton.STATE = false;
	}
	void utar(){
		car.GetComponent<Rigidbody>().isKinematic = true;
		car.GetComponent<RCC_CarControllerV3>().canControl = false ;

		// The human reappears half a unit above the reference point.
		human.transform.position = carRefPos.position + Vector3.up*.5f;
		human.transform.rotation = carRefPos.rotation;
		human.SetActive(true);

	}
	void afterUtar(){
		doorCamera.SetActive(false);
		human.GetComponent<player_multiples>().canPlayNative=true;

		mcc.ChangeTarget (human.transform);
		GamePlayUIController.playerMode = 1;
		gpc.gpuiScript.ShowControls ();
		pickupButton.STATE = true;

	}

}
