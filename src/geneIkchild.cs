using UnityEngine;


 

public class geneIkchild : MonoBehaviour {

 

GenericIks gene;

 

	void Start () {

		gene = transform.parent.GetComponent<GenericIks> ();

	}

	

	// Update is called once per frame

	void Update () {

	

	}

 

 

	/// <summary>
	/// Relays this object's IK callback to GenericIks on the parent.
	/// </summary>
	void OnAnimatorIK(int layerIndex)

	{

		gene.OnAnimatorIK (layerIndex);

	}

}
