using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adjusts the registered lens flares every frame, and eases the effect sound level in as a scene
/// starts.
/// </summary>
public class EnvManager : DRAVATROSingleManager<EnvManager>
{
	private List<ILensFlareAdjust> mLensFlares = new List<ILensFlareAdjust>();

	private float mSmoothSoundLevel;

	public void Add(ILensFlareAdjust aLensFlare)
	{
		mLensFlares.Add(aLensFlare);
	}

	/// <summary>
	/// Rises from 0 to 1 over the scene's first second.
	/// </summary>
	public float GetSmoothSoundLevel()
	{
		return mSmoothSoundLevel;
	}

	void Update()
	{
		mSmoothSoundLevel = Mathf.MoveTowards(mSmoothSoundLevel, 1f, Time.deltaTime);
		for (int i = 0; i < mLensFlares.Count; i++)
		{
			mLensFlares[i].AdjustBrightness();
		}
	}
}
