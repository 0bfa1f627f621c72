/*
 * Orbits the object around rotationCenter about the world up axis at speed degrees per second
 * while the static rotating flag, shared by all instances, is set.
 */
using UnityEngine;




 

/// <summary>

/// Cartoon FX Demo: Rotate camera

/// </summary>

public class CFX_Demo_RotateCamera : MonoBehaviour

{

	public static bool rotating = true;

 

	public Transform rotationCenter;

	public float speed = 30f;

 

	void Update()

	{

		if ( rotating )

			transform.RotateAround( rotationCenter.position, Vector3.up, speed * Time.deltaTime );

	}

}
