/*
 * On wake, sets the object's world rotation to random Euler angles, each axis drawn between min
 * and max; with the defaults only yaw varies, over 0 to 360 degrees.
 */
using UnityEngine;

using System;



 

public class CFX_Demo_RandomDir : MonoBehaviour

{

    public Vector3 min = new Vector3(0f, 0f, 0f);

    public Vector3 max = new Vector3(0f, 360f, 0f);

 

	void Awake()

	{

        transform.eulerAngles = new Vector3(UnityEngine.Random.Range(min.x, max.x),

                                            UnityEngine.Random.Range(min.y, max.y),

                                            UnityEngine.Random.Range(min.z, max.z));

	}

}
