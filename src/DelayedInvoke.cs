using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action once, a delay in seconds from now, as a coroutine of its owner.
/// </summary>
public class DelayedInvoke
{
	public DelayedInvoke(MonoBehaviour aOwner, float aDelay, Action aAction)
	{
		aOwner.StartCoroutine(Run(aDelay, aAction));
	}

	private static IEnumerator Run(float aDelay, Action aAction)
	{
		yield return new WaitForSeconds(aDelay);
		aAction();
	}
}
