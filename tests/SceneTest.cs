using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new launch: an empty scene, no saved prefs, a single-player morning race.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Player.Reset();
		PlayerPrefs.DeleteAll();
		DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType = GameScenario.ETimeOfDayType.eMORNING;
		DRAVATROSingletone<GameScenario>.Instance.ModeType = GameScenario.EModeType.eSINGLEPLAYER;
	}

	/// <summary>
	/// A component on a new inactive GameObject, so that its fields are set before it wakes.
	/// </summary>
	protected static T Inactive<T>() where T : Component
	{
		GameObject gameObject = new GameObject(typeof(T).Name);
		gameObject.SetActive(false);
		return gameObject.AddComponent<T>();
	}

	protected static void Run(float aSeconds)
	{
		for (float elapsed = 0f; elapsed < aSeconds; elapsed += 0.02f)
		{
			Player.Frame(0.02f);
		}
	}
}
