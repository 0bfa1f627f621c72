/*
 * Tracks objects handed to ADD in a 40-slot array and shrinks each one with iTween tweens, picking
 * the shrink factor, duration and restore behaviour from the object's name or tag. ADD stores the
 * object at currentIndex and immediately calls ShrinkCurrentObject, which advances the index only
 * when it actually shrinks something. Most branches also schedule a delayed tween back to the
 * original scale whose completion calls recover on this component, and recover re-tags the object
 * so it can be shrunk again. Several branches also set the shared statics_.effected_main flag.
 */
using UnityEngine;

public class ObjectsList : MonoBehaviour {

	/// <summary>
	/// Allocated with 40 slots in Start; ADD overwrites slots once currentIndex wraps.
	/// </summary>
	public GameObject[] LIST;
	public int currentIndex;

	// Use this for initialization
	void Start () {
		LIST = new GameObject[40];
	}

	public void ShrinkCurrentObject(){
		// Objects tagged "effected" or "PICKUP" are mid-shrink, so they are skipped and
		// currentIndex is not advanced.
		if(LIST[currentIndex].tag!="effected"
			&& LIST[currentIndex].tag!="PICKUP"){
			// Plays the second child's AudioSource under the SOUNDS object, without restarting it
			// if it is already playing.
			if(!GameObject.Find ("SOUNDS").transform.GetChild(1).GetComponent<AudioSource>().isPlaying){
				GameObject.Find ("SOUNDS").transform.GetChild(1).GetComponent<AudioSource>().Play();
			}

			// Captured before any tween starts, so the restore tweens return to this size.
			Vector3 scale = LIST[currentIndex].transform.localScale;

			float d = 10.0f;
			//pick up items
			if(LIST[currentIndex].name == "pickObj1"){
				GameObject parent = LIST[currentIndex].transform.parent.gameObject;
				print(parent.name);
				scale = parent.transform.localScale;
				float shrinkingVal = 5.0f;
				// The parent is set to an absolute uniform scale of 1/5 = 0.2, with no restore
				// tween.
				float scaleVal = 1.0f/shrinkingVal;
				iTween.ScaleTo( parent, iTween.Hash("x" , scaleVal, "y" , scaleVal, "z" , scaleVal, "time", 2.0f, "easetype", iTween.EaseType.linear, "isLocal", true));

				statics_.effected_main = true;
				LIST[currentIndex].tag = "PICKUP";
			}else if(LIST[currentIndex].name == "pickObj2"){
				// For a local scale of (1,1,1), this shrinks to about 0.022 over 3 seconds.
				d = 45.0f;
				iTween.ScaleTo( LIST[currentIndex], iTween.Hash("x" , scale.x/d, "y" , scale.y/d, "z" , scale.z/d, "time", 3.0f, "easetype", iTween.EaseType.linear, "isLocal", true));
				// Waits 20 seconds, grows back over 6 seconds, then calls recover with this
				// object.
				iTween.ScaleTo( LIST[currentIndex], iTween.Hash("x" , scale.x, "y" , scale.y, "z" , scale.z, "time", 6.0f, "delay", 20.0f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "recover" , "oncompletetarget", this.gameObject , "oncompleteparams",LIST[currentIndex]));
				statics_.effected_main = true;
				LIST[currentIndex].tag = "PICKUP";
			}
			else if(LIST[currentIndex].name == "pickObj3"){
				d = 40.0f;
				iTween.ScaleTo( LIST[currentIndex], iTween.Hash("x" , scale.x/d, "y" , scale.y/d, "z" , scale.z/d, "time", 3.0f, "easetype", iTween.EaseType.linear, "isLocal", true));

				iTween.ScaleTo( LIST[currentIndex], iTween.Hash("x" , scale.x, "y" , scale.y, "z" , scale.z, "time", 6.0f, "delay", 20.0f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "recover" , "oncompletetarget", this.gameObject , "oncompleteparams",LIST[currentIndex]));
				statics_.effected_main = true;
				LIST[currentIndex].tag = "PICKUP";
			}
			else if(LIST[currentIndex].name == "pickObj4"){
				d = 10.0f;
				// The parent is tweened, but recover still gets the child so that the child's tag
				// is reset.
				scale = LIST[currentIndex].transform.parent.localScale;
				iTween.ScaleTo( LIST[currentIndex].transform.parent.gameObject, iTween.Hash("x" , scale.x/d, "y" , scale.y/d, "z" , scale.z/d, "time", 2.0f, "easetype", iTween.EaseType.linear, "isLocal", true));
				iTween.ScaleTo( LIST[currentIndex].transform.parent.gameObject, iTween.Hash("x" , scale.x, "y" , scale.y, "z" , scale.z, "time", 6.0f, "delay", 20.0f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "recover" , "oncompletetarget", this.gameObject , "oncompleteparams",LIST[currentIndex]));
				statics_.effected_main = true;
				LIST[currentIndex].tag = "PICKUP";
			}else if(LIST[currentIndex].tag == "army"){//enemies
				d = 10.0f;
				// Enemies shrink with no restore tween or recover call, and they stop firing.
				iTween.ScaleTo( LIST[currentIndex], iTween.Hash("x" , scale.x/d, "y" , scale.y/d, "z" , scale.z/d, "time", 3.0f, "easetype", iTween.EaseType.linear, "isLocal", true));
				LIST[currentIndex].GetComponent<enemy_controller>().setMuzzleFlash(false);
				LIST[currentIndex].GetComponent<enemy_controller>().SIEZE_FIRE = true;

				if(LIST[currentIndex].GetComponent<MapMarker>()){
					LIST[currentIndex].GetComponent<MapMarker>().isActive = false;
				}
			}
			else{
				// Set before the tweens so that repeat calls are skipped while the shrink runs.
				LIST[currentIndex].tag = "effected";
				// With d = 10, a scale of (2,4,2) becomes (0.2,0.4,0.2) over 2 seconds and returns
				// after 10 seconds.
				iTween.ScaleTo( LIST[currentIndex], iTween.Hash("x" , scale.x/d, "y" , scale.y/d, "z" , scale.z/d, "time", 2.0f, "easetype", iTween.EaseType.linear, "isLocal", true));
				iTween.ScaleTo( LIST[currentIndex], iTween.Hash("x" , scale.x, "y" , scale.y, "z" , scale.z, "time", 2.0f, "delay", 10.0f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "recover" ,"oncompletetarget", this.gameObject, "oncompleteparams",LIST[currentIndex]));
			}
			incrementIndex();
		}
	}

	/// <summary>
	/// iTween calls this as the oncomplete of a restore tween; any tag other than "effected" or
	/// "PICKUP" lets the object be shrunk again.
	/// </summary>
	void recover(GameObject obj){
		obj.tag = "notEffected";
	}

	public void ADD(GameObject obj){
		// At index 40 it wraps to 0, so slot 0 is overwritten.
		if(currentIndex>=40){
			print("reached");
			currentIndex = 0;
		}
		LIST[currentIndex] = obj;
		ShrinkCurrentObject();
	}
	public void incrementIndex(){
		currentIndex++;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
