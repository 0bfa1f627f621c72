using UnityEngine;

public class keyboardControl : MonoBehaviour { 

    public static GameObject awi1;
    public GameObject awi;
    // Use this for initialization
    void Awake()
    {
        // Copies the inspector reference to a static so other scripts can reach it without a scene
        // lookup.
        awi1 = awi;
    }
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
    }
}
