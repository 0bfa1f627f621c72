 

/*
 * Counts down from effectDuration after each enable, then stops the particle system and its
 * children and disables any CFX_Demo_Translate on the object.
 */
using UnityEngine;

 

[RequireComponent(typeof(ParticleSystem))]

public class CFX_AutoStopLoopedEffect : MonoBehaviour

{

	public  float effectDuration = 2.5f;

 

	private float d;

 

	private void OnEnable()

	{

		this.d = this.effectDuration;

	}

 

	private void Update()

	{

		// A zero or negative duration means the effect is never stopped.
		if (this.d > 0f)

		{

			this.d -= Time.deltaTime;

			if (this.d <= 0f)

			{

				base.GetComponent<ParticleSystem>().Stop(true);

				CFX_Demo_Translate component = base.gameObject.GetComponent<CFX_Demo_Translate>();

				if (component != null)

				{

					component.enabled = false;

				}

			}

		}

	}

}
