/*
 * Drives EngineSimulator one 0.02 s frame at a time, calling Player.Frame and then Simulate with a
 * gearbox RPM the test picks. The checks cover revving in neutral, the rev limiter, clutch
 * blending after a shift, manual throttle cuts and blips, automatic shifting and its shift delay,
 * nitro burning with its events and sounds, and the power and torque figures. Engine builds a
 * fully wired simulator at full throttle, and Step repeats frames and returns the torque of the
 * last one.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineTests : SceneTest
{
	/// <summary>
	/// Reverse, neutral and four gears; torque peaks at 3000 RPM, power at 4000.
	/// </summary>
	private static EngineSimulator Engine(bool aAutomatic)
	{
		// The engine is built inactive so that its ratios, torque curve and sound sources are all
		// set before the component wakes.
		EngineSimulator engine = Inactive<EngineSimulator>();
		// Gear indices go 0 reverse, 1 neutral, then 2 to 5 forward, so SetGear(3) is the second
		// forward gear and shows as "M2".
		engine.GearRatio = new[] { -3f, 0f, 3.5f, 2.2f, 1.5f, 1.1f };
		engine.FinalGearRatio = 3f;
		// The middle entry, 250, is the value GetStandartTorque returns in the last test.
		engine.EngineTorqueCurve = new[] { 100f, 150f, 200f, 250f, 200f, 150f, 100f };
		engine.MaxEngineRPM = 6000f;
		engine.AutomaticTransmission = aAutomatic;
		engine.GearChangeSound = engine.gameObject.AddComponent<AudioSource>();
		engine.NitrousStartSound = engine.gameObject.AddComponent<AudioSource>();
		engine.NitrousMiddleSound = engine.gameObject.AddComponent<AudioSource>();
		engine.NitrousEndSound = engine.gameObject.AddComponent<AudioSource>();
		engine.gameObject.SetActive(true);
		// Full throttle is set here, so every test revs the engine unless it changes the throttle
		// itself.
		engine.SetThrottle(1f);
		return engine;
	}

	/// <summary>
	/// One frame, in which the vehicle simulates its engine.
	/// </summary>
	private static float Step(EngineSimulator aEngine, float aGearboxRpm, int aFrames = 1)
	{
		float torque = 0f;
		for (int i = 0; i < aFrames; i++)
		{
			// The frame runs behaviours and coroutines first, so any timed gear or throttle change
			// has happened before Simulate reads it.
			Player.Frame(0.02f);
			torque = aEngine.Simulate(0.02f, aGearboxRpm);
		}
		// Only the last frame's torque comes back, which is enough for tests that check the state
		// after several frames.
		return torque;
	}

	[Fact]
	public void Simulate_NeutralRevsFreely_LimiterCuts_NoTorqueWhileClutchEngages()
	{
		EngineSimulator engine = Engine(false);
		// With the gearbox still, the first frame leaves the engine at idle.
		Step(engine, 0f);
		Assert.Equal(engine.MinEngineRPM, engine.RPM);
		// Twenty frames, 0.4 s, of full throttle in neutral lift it past 3000 RPM.
		Step(engine, 0f, 20);
		Assert.True(engine.RPM > 3000f);
		float peak = 0f;
		int cutFrames = 0;
		int longestCut = 0;
		// Over 60 frames, 1.2 s, on the limiter the peak stays within 100 RPM of MaxEngineRPM
		// 6000, and each cut lasts 10 to 15 frames, 0.2 to 0.3 s.
		for (int i = 0; i < 60; i++)
		{
			Step(engine, 0f);
			peak = System.Math.Max(peak, engine.RPM);
			// cutFrames counts consecutive frames with zero motor input and drops back to 0 on any
			// frame with input.
			cutFrames = engine.GetMotorInput() == 0f ? cutFrames + 1 : 0;
			longestCut = System.Math.Max(longestCut, cutFrames);
		}
		Assert.InRange(peak, 5900f, 6100f);
		Assert.InRange(longestCut, 10, 15);

		// The first shift after enabling snaps to the gearbox; later ones blend while the clutch engages.
		engine.SetGear(2);
		Assert.True(Step(engine, 200f, 20) > 0f);
		engine.SetGear(3);
		// The second shift gives zero torque on its first frame while ClutchEffect is on, then
		// gives torque again once the clutch has engaged.
		Assert.Equal(0f, Step(engine, 200f));
		Assert.True(engine.ClutchEffect);
		Assert.True(Step(engine, 200f, 20) > 0f);
		Assert.False(engine.ClutchEffect);
		// Once engaged, RPM equals gearbox RPM times the ratio of gear index 3 times
		// GetFinalRatio, to one decimal.
		Assert.Equal(200f * 2.2f * engine.GetFinalRatio(), engine.RPM, 1);
	}

	[Fact]
	public void SetGear_Manual_NamesGearSignalsPlaysSound_CutsThenBlipsThrottle()
	{
		EngineSimulator engine = Engine(false);
		int shifted = -1;
		// The event passes the gear index, so SetGear(3) reports 3 while the display reads "M2".
		engine.OnShiftGearEvent += gear => shifted = gear;
		engine.SetGear(3);
		Assert.Equal("M2", engine.GetGearStr());
		Assert.Equal(3, shifted);
		Assert.True(engine.GearChangeSound.isPlaying);
		// An upshift at full throttle cuts motor input to 0 on the next frame and restores it to 1
		// within 16 frames, 0.32 s.
		Step(engine, 100f);
		Assert.Equal(0f, engine.GetMotorInput());
		Step(engine, 100f, 15);
		Assert.Equal(1f, engine.GetMotorInput());

		// A downshift with the throttle closed blips it: input reads 1 after 10 frames and is back
		// to 0 after 15.
		engine.SetThrottle(0f);
		engine.SetGear(2);
		Step(engine, 100f, 10);
		Assert.Equal(1f, engine.GetMotorInput());
		Step(engine, 100f, 5);
		Assert.Equal(0f, engine.GetMotorInput());

		engine.SetGear(1);
		Assert.Equal("N", engine.GetGearStr());
		engine.SetGear(0);
		Assert.Equal("R", engine.GetGearStr());
	}

	[Fact]
	public void Automatic_ShiftsUpInsideSimulate_RefusesAShiftWithin06s()
	{
		EngineSimulator engine = Engine(true);
		Step(engine, 0f);
		engine.SetGear(2);
		// This request comes 0.3 s after the last shift, under 0.6 s, so it is refused: the
		// display stays "S1" and the gear stays 2 even 25 frames later.
		Step(engine, 150f, 15);
		engine.SetGear(3);
		Assert.Equal("S1", engine.GetGearStr());
		Step(engine, 150f, 25);
		Assert.Equal(2, engine.GetCurrentGear());
		// At a gearbox speed of 600, Simulate shifts up by itself within 40 frames.
		Step(engine, 600f, 40);
		Assert.True(engine.GetCurrentGear() > 2);
		Assert.StartsWith("S", engine.GetGearStr());

		// Rolling back in a forward gear, then reversing fast up to the limiter, keeps the gear.
		int gear = engine.GetCurrentGear();
		// Rolling backwards in a forward gear does not make the automatic shift. After selecting
		// reverse, driving at -600 to the limiter keeps it in "R".
		Step(engine, -20f, 40);
		Assert.Equal(gear, engine.GetCurrentGear());
		engine.SetGear(0);
		Step(engine, -600f, 40);
		Assert.Equal("R", engine.GetGearStr());
	}

	[Fact]
	public void UseNitro_SignalsPlaysSoundsOnceTheSceneHasFadedIn_BurnsTenASecond()
	{
		// Nitro sound is tied to the scene having faded in, so an EnvManager exists and 1.2 s pass
		// before nitro is used.
		new GameObject("EnvManager").AddComponent<EnvManager>();
		EngineSimulator engine = Engine(false);
		engine.NitrousStartSoundVolume = 0.8f;
		List<bool> nitro = new List<bool>();
		engine.OnNitroEvent += nitro.Add;
		Step(engine, 0f, 60);
		engine.UseNitro(true);
		Assert.True(engine.UsingNitro);
		Assert.True(engine.NitrousStartSound.isPlaying);
		Assert.Equal(0.8f, engine.NitrousStartSound.volume, 4);
		// UseNitro(true) is repeated every frame, and 50 frames of 0.02 s are 1 s at ten a second,
		// taking the level from 100 to 90.
		for (int i = 0; i < 50; i++)
		{
			Step(engine, 0f);
			engine.UseNitro(true);
		}
		Assert.Equal(90f, engine.GetNitroLevel(), 1);
		Assert.True(engine.NitrousMiddleSound.isPlaying);

		engine.UseNitro(false);
		Assert.False(engine.UsingNitro);
		Assert.False(engine.NitrousMiddleSound.isPlaying);
		Assert.True(engine.NitrousEndSound.isPlaying);
		// The first event is true when nitro starts, and the last is false when it stops.
		Assert.True(nitro[0]);
		Assert.False(nitro[nitro.Count - 1]);
	}

	[Fact]
	public void NitroAvailability_ReportedAtEmptyAndRefilled_LevelClamped()
	{
		EngineSimulator engine = Engine(false);
		List<bool> available = new List<bool>();
		engine.OnNitroAvailableEvent += available.Add;
		// Clamping 150 down to 100 raises no event. Emptying to 0 reports false, and refilling to
		// 40 reports true.
		engine.SetNitroLevel(150f);
		Assert.Equal(100f, engine.GetNitroLevel());
		engine.SetNitroLevel(0f);
		engine.SetNitroLevel(40f);
		Assert.Equal(new[] { false, true }, available);

		available.Clear();
		Step(engine, 0f);
		// A level of 1 lasts 0.1 s at ten a second, so within 10 frames, 0.2 s, nitro is spent,
		// and running empty reports false just once.
		engine.SetNitroLevel(1f);
		engine.UseNitro(true);
		Step(engine, 0f, 10);
		Assert.False(engine.UsingNitro && engine.GetNitroLevel() > 0f);
		Assert.Equal(new[] { false }, available);
	}

	[Theory]
	[InlineData(false, 1000)]
	[InlineData(true, 500)]
	public void ApplyAdditionalPower_AddsToStandardValuesFromTheTorqueCurve(bool aTorqueCurve500, int aRpmStep)
	{
		EngineSimulator engine = Engine(false);
		engine.TorqueCurve500 = aTorqueCurve500;
		engine.ApplyAdditionalPower(20f);
		// With a step of 1000, 800000 / 7120.4785 is about 112.35, which rounds to 112. With a
		// step of 500 it is about 56.18, which rounds to 56.
		float standardPower = Mathf.Round(800f * aRpmStep / 7120.4785f);
		Assert.Equal(standardPower, engine.GetStandartPower());
		Assert.Equal(250f, engine.GetStandartTorque());
		Assert.Equal(standardPower + 20f, engine.GetPower());
		// The extra torque is 20 × 7120.4785 / (4 × step): about 35.6 with a step of 1000, giving
		// 285.6, and about 71.2 with a step of 500, giving 321.2.
		Assert.Equal(250f + 20f * 7120.4785f / (4 * aRpmStep), engine.GetTorque(), 3);
	}
}
