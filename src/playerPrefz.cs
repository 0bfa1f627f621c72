using UnityEngine;

/**
 * This is used for setting playerPref which will tell us which rim was last chosen (for ex. RIM1 for Rim1)
 */
public class playerPrefz : MonoBehaviour {
	/*
	 * Primary key constants
	 */
	public const string CAR = "CARS";
	public const string RIM = "RIMS";
	public const string PAINT_JOB = "PAINT";

	public static bool once;
	/// <summary>
	/// A static array that is shared by every instance and reset only when the domain reloads.
	/// </summary>
	public static bool[] unlockCars = new bool[3];

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static int getCurrentLevel(){
		// Missing keys return 0, so a level, car, rim or paint job that was never saved reads as
		// 0.
		return PlayerPrefs.GetInt ("LevelNo");
	}
	public static void setCurrentLevel(int num){
		PlayerPrefs.SetInt ("LevelNo", num);
	}

	public static int getRIM(){
		return PlayerPrefs.GetInt (RIM);
	}
	public static void setRIM(int num){
		PlayerPrefs.SetInt (RIM, num);
	}
	public static int getPaintJob(){
		return PlayerPrefs.GetInt (PAINT_JOB);
	}
	public static void setPaintJob(int num){
		PlayerPrefs.SetInt (PAINT_JOB, num);
	}
	public static int getCar(){
		return PlayerPrefs.GetInt (CAR);
	}
	public static void setCar(int num){
		// PlayerPrefs writes are flushed by Unity on a normal quit or by PlayerPrefs.Save.
		PlayerPrefs.SetInt (CAR, num);
		print ("saved " + num);
	}
}
