using UnityEngine;

/// <summary>
/// Keeps one lighting active by index: 0 morning, 1 evening, 2 morning in a tunnel, 3 evening in a
/// tunnel.
/// </summary>
public class TimeOfDayManager : DRAVATROSingleManager<TimeOfDayManager>
{
	public GameObject[] Lightings = new GameObject[0];

	private int mIndex;

	void Awake()
	{
		SetTunnel(false, (int)DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType);
	}

	public int GetIndex()
	{
		return mIndex;
	}

	/// <summary>
	/// 0 morning, 1 evening, in a tunnel or not.
	/// </summary>
	public int GetNormalizedIndex()
	{
		return mIndex % 2;
	}

	public void SetTunnel(bool aTunnel, int aNormalizedIndex)
	{
		mIndex = aTunnel ? aNormalizedIndex + 2 : aNormalizedIndex;
		for (int i = 0; i < Lightings.Length; i++)
		{
			Lightings[i].SetActive(i == mIndex);
		}
	}
}
