/*
 * Drives a needle from a value: each set of Value caps how far it moves in one frame, clamps it to
 * minValue..maxValue and turns the needle about its local Y axis along three linear segments
 * joined at midValue1 and midValue2. Awake works out each segment's degrees per unit, and OnEnable
 * lets the next set jump straight to its target.
 */
using UnityEngine;

public class AnalogGaugeThree : MonoBehaviour
{
	public GameObject needle;

	public float minAngle = 135f;

	public float maxAngle = 300f;

	public float midAngle1 = 180f;

	public float midAngle2 = 200f;

	public float minValue;

	public float maxValue = 105f;

	public float midValue1 = 50f;

	public float midValue2 = 80f;

	public float MaxSpeed = 9000f;

	private float mAngleDiff;

	private float mSpeedDiff;

	private float mAngleToSpeedRatio;

	private float mAngleDiff2;

	private float mSpeedDiff2;

	private float mAngleToSpeedRatio2;

	private float mAngleDiff3;

	private float mSpeedDiff3;

	private float mAngleToSpeedRatio3;

	private float mValue;

	private float mRandomValue;

	private float mRandomCoefficient;

	private float mRandomTime;

	private bool mFirstShot;

	/// <summary>
	/// Except on the first set after OnEnable, the change is capped at MaxSpeed per second; with
	/// MaxSpeed 9000 and a 0.02 s frame the cap is 180 units, more than the default 0..105 range.
	/// </summary>
	public float Value
	{
		set
		{
			if (!mFirstShot)
			{
				float maxStep = MaxSpeed * Time.deltaTime;
				if (value >= mValue)
				{
					value = Mathf.Clamp(value, mValue, mValue + maxStep);
				}
				else
				{
					value = Mathf.Clamp(value, mValue - maxStep, mValue);
				}
			}
			mFirstShot = false;
			mValue = Mathf.Clamp(value, minValue, maxValue);
			setVisuals();
		}
	}

	/// <summary>
	/// Picks the segment by the highest breakpoint reached and measures from its start; with
	/// defaults, 90 gives 200 + 10 × 4 = 240 degrees, 60 gives about 186.7 and 20 gives 135 + 20 ×
	/// 0.9 = 153.
	/// </summary>
	private void setVisuals()
	{
		if (needle != null)
		{
			if (mValue >= midValue2)
			{
				float angle3 = midAngle2 + (mValue - midValue2) * mAngleToSpeedRatio3;
				needle.transform.localRotation = Quaternion.Euler(new Vector3(0f, angle3, 0f));
				return;
			}
			if (mValue >= midValue1 && mValue < midValue2)
			{
				float angle2 = midAngle1 + (mValue - midValue1) * mAngleToSpeedRatio2;
				needle.transform.localRotation = Quaternion.Euler(new Vector3(0f, angle2, 0f));
				return;
			}
			float angle = minAngle + (mValue - minValue) * mAngleToSpeedRatio;
			needle.transform.localRotation = Quaternion.Euler(new Vector3(0f, angle, 0f));
		}
	}

	private void OnEnable()
	{
		mFirstShot = true;
	}

	private void Awake()
	{
		mFirstShot = false;
		mRandomTime = 0f;
		mRandomValue = 0f;
		mAngleDiff = midAngle1 - minAngle;
		mAngleDiff2 = midAngle2 - midAngle1;
		mAngleDiff3 = maxAngle - midAngle2;
		mSpeedDiff = midValue1 - minValue;
		mSpeedDiff2 = midValue2 - midValue1;
		mSpeedDiff3 = maxValue - midValue2;
		mRandomCoefficient = mSpeedDiff * 0.015f;
		// With defaults, ratios are 45/50 = 0.9, 20/30 ≈ 0.67 and 100/25 = 4 degrees per unit.
		if (mAngleDiff != 0f && mSpeedDiff != 0f && mAngleDiff2 != 0f && mSpeedDiff2 != 0f && mSpeedDiff3 != 0f)
		{
			mAngleToSpeedRatio3 = mAngleDiff3 / mSpeedDiff3;
			mAngleToSpeedRatio2 = mAngleDiff2 / mSpeedDiff2;
			mAngleToSpeedRatio = mAngleDiff / mSpeedDiff;
		}
		else
		{
			// If any tested span is zero, all three segments fall back to one degree per unit.
			mAngleToSpeedRatio = 1f;
			mAngleToSpeedRatio2 = 1f;
			mAngleToSpeedRatio3 = 1f;
		}
	}
}
