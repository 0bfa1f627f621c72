/*
 * Shows a UI button while a collider tagged "Player" is inside this object's trigger and hides it
 * when the player leaves. The static STATE flag acts as an override: while it is false, the button
 * is forced on every physics step and cannot be hidden.
 */
using UnityEngine;

public class pickupButton : MonoBehaviour {

	public GameObject button;
	public static bool showButton;
	public static bool STATE = true;
	RaycastHit hit;
	bool already = false;

	// Use this for initialization
	void Start () {
		showButton = true;
		button.SetActive (false);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(!STATE){
			buttonTrue();
		}
	}
	void FixedUpdate123 () {
		if(statics_.effected_main){
		if (Physics.Raycast (this.gameObject.transform.position, this.gameObject.transform.forward, out hit, 2.0f,11)) {
			if (hit.transform.tag == "PICKUP" && showButton) {
				button.SetActive (true);
			}
			
		} else {
			if(!already){
				already = true;
				Invoke("buttonFalse",0.1f);
			}
		}
		}
	}
	public void OnTriggerEnter (Collider other){
		if(other.gameObject.tag == "Player"){
			buttonTrue();
		}
	}
	public void OnTriggerExit (Collider other){
		if(other.gameObject.tag == "Player"){
			buttonFalse();
		}
	}
	/// <summary>
	/// When STATE is false this shows the button instead of hiding it, keeping the override in
	/// place.
	/// </summary>
	void buttonFalse(){
		if(STATE){
			button.SetActive(false);
			already = false;
		}else{
			button.SetActive(true);
			already = true;
		}
	}
	void buttonTrue(){
		button.SetActive(true);
		already = true;
	}
}
