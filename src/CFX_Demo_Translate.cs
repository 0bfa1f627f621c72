/*
 * Gives the object a random starting local rotation, masked per axis by rotation, then moves it
 * each frame along its own local axis at speed units per second.
 */
using UnityEngine;

using System;



 

/// <summary>

/// Cartoon FX Demo translate script

/// </summary>

public class CFX_Demo_Translate : MonoBehaviour

{

	public float speed = 30f;

	public Vector3 rotation = Vector3.forward;

	public Vector3 axis = Vector3.forward;

	public bool gravity;

 

	private Vector3 dir;

 

	void Start()

	{

		dir = new Vector3( UnityEngine.Random.Range( 0f, 360f ), UnityEngine.Random.Range( 0f, 360f ), UnityEngine.Random.Range( 0f, 360f ) );

		// Scale multiplies component by component, so the default forward mask keeps only a random
		// z roll and zeroes the other two angles.
		dir.Scale( rotation );

		transform.localEulerAngles = dir;

	}

	

	void Update()

	{

		transform.Translate( axis * speed * Time.deltaTime, Space.Self );

	}

}
