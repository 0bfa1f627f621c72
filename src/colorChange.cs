/*
 * On start, replaces the material at index on the object's renderer with a copy tinted a random
 * opaque colour and leaves the other materials unchanged.
 */
using UnityEngine;


 

 

 

public class colorChange : MonoBehaviour {

 

	public Material newMat;

	public int index;

 

	// Use this for initialization

	void Start () {

 

		Renderer rend = GetComponent<Renderer>();

		newMat = new Material(rend.materials[index]);

 

 

		float R_ = Random.Range(0.001f, 1);

		float G_ = Random.Range(0f, 1f);

		float B_ = Random.Range(0f, 1f);

		newMat.color = new Color(R_, G_,B_, 1);

 

		// Renderer.materials hands back an array, so the slot change takes effect only once the
		// array is assigned back.
		Material[] mats = rend.materials;

		mats[index] = newMat;

		rend.materials = mats;

 

	}

	

	// Update is called once per frame

	void Update () {

	

	}

}
