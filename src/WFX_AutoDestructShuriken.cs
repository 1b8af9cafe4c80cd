/*
 * Every half second, checks whether the particle system and its children are still alive. Once
 * they finish, it destroys the object, unless OnlyDeactivate is set, and then it stops checking.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class WFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	private IEnumerator CheckIfAlive()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			if (!base.GetComponent<ParticleSystem>().IsAlive(true))
			{
				if (this.OnlyDeactivate)
				{
					break;
				}
				UnityEngine.Object.Destroy(base.gameObject);
				break;
			}
		}
	}

	private void OnEnable()
	{
		// Runs on each enable, so a reused object is watched again.
		base.StartCoroutine("CheckIfAlive");
	}
}
