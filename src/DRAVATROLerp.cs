using UnityEngine;

/// <summary>
/// Moves from From to To over a given time as the steps' delta times add up.
/// </summary>
public class DRAVATROLerp
{
	public float From;
	public float To;

	private float mElapsed;

	public void Reset()
	{
		mElapsed = 0f;
	}

	public float Lerp(float aDeltaTime, float aTime)
	{
		mElapsed += aDeltaTime;
		return Mathf.Lerp(From, To, mElapsed / aTime);
	}
}
