/*
 * Tests AnalogGaugeThree, which turns its needle about Y through three linear sections of value,
 * up to an end stop at 300°. The first Value set after enabling snaps the needle; later sets move
 * it only a limited step toward the target.
 */
using UnityEngine;
using Xunit;

public class GaugeTests : SceneTest
{
	private GameObject mNeedle;

	private AnalogGaugeThree Gauge(float aMinValue = 0f)
	{
		AnalogGaugeThree gauge = Inactive<AnalogGaugeThree>();
		gauge.minValue = aMinValue;
		mNeedle = new GameObject("Needle");
		gauge.needle = mNeedle;
		gauge.gameObject.SetActive(true);
		return gauge;
	}

	private void AssertNeedleAt(float aAngle)
	{
		Quaternion expected = Quaternion.Euler(new Vector3(0f, aAngle, 0f));
		Assert.True(mNeedle.transform.localRotation == expected, "needle is not at " + aAngle);
	}

	[Fact]
	public void Value_SnapsOnFirstSetAfterEnabling_ElseSweepsAtMaxSpeed()
	{
		AnalogGaugeThree gauge = Gauge();
		// The first set snaps to 240°. Setting 0 in the same 0.001 s frame moves the needle only
		// 36°, to 204°. Disabling and re-enabling makes the next set snap straight to 135°.
		Player.Frame(0.001f);
		gauge.Value = 90f;
		AssertNeedleAt(200f + 10f * 4f);
		gauge.Value = 0f;
		AssertNeedleAt(200f + 1f * 4f);
		gauge.enabled = false;
		gauge.enabled = true;
		gauge.Value = 0f;
		AssertNeedleAt(135f);
	}

	/// <summary>
	/// From minValue to 50 the needle sweeps 135° to 180°, from 50 to 80 it sweeps 180° to 200°,
	/// then it turns 4° per unit until the 300° stop.
	/// </summary>
	[Theory]
	[InlineData(0f, 20f, 135f + 20f * 0.9f)]
	[InlineData(10f, 30f, 135f + 20f * 45f / 40f)]
	[InlineData(0f, 60f, 180f + 10f * 20f / 30f)]
	[InlineData(0f, 90f, 200f + 10f * 4f)]
	[InlineData(0f, 500f, 300f)]
	public void Value_TurnsTheNeedleThroughThreeSections_UpToTheEndStop(float aMinValue, float aValue, float aAngle)
	{
		AnalogGaugeThree gauge = Gauge(aMinValue);
		gauge.Value = aValue;
		AssertNeedleAt(aAngle);
	}
}
