/*
 * Simulates an engine and gearbox one step at a time: each Simulate call takes the gearbox-side
 * RPM, derives engine RPM, computes engine torque from a torque curve, throttle, friction and
 * inertia, and returns the torque passed through the current gear and final drive. Gear changes go
 * through SetGear, which starts a clutch phase that zeroes drive torque while engine RPM blends
 * toward the new gear's RPM. With automatic transmission on, each step may change gear by
 * comparing power in nearby gears. Nitro scales throttle, drains a 0..100 level and drives sounds
 * and availability events.
 */
using System;
using UnityEngine;

public class EngineSimulator : MonoBehaviour
{
	public float GearChangeTime = 0.2f;

	/// <summary>
	/// Indexed by gear number: 0 is reverse, 1 neutral and 2 upward the forward gears, as SetGear's
	/// labels show.
	/// </summary>
	public float[] GearRatio;

	public int FinalGearRatioShortness = 2;

	public float FinalGearRatio;

	public float MaxEngineRPM = 3000f;

	public float MinEngineRPM = 1000f;

	public float RedLineRPM;

	/// <summary>
	/// Torque at evenly spaced RPM points, 1000 RPM apart or 500 when TorqueCurve500 is set; index
	/// i sits at i times that spacing.
	/// </summary>
	public float[] EngineTorqueCurve;

	public float EngineToWheelTorqueLoseRatio = 0.9f;

	public float EngineFriction = 0.2f;

	public float EngineInertia = 0.5f;

	private float mOldNitroLevel;

	private int mCurrentGear = 1;

	private string mCurrentGearStr = "N";

	private float mCurrentEngineRPM;

	private float mCurrentEnginePureTorque;

	private float mPreviousEngineRPM;

	private float mEngineDampingTorque;

	private float mEngineProducedTorque;

	private float mEngineEngineRadDiff;

	private float mEngineInertialTorque;

	/// <summary>
	/// Engine RPM carried between steps; in gear it lags the gearbox-derived target while a blend
	/// runs.
	/// </summary>
	private float mRpmForInternalUsage;

	private bool mClutchRpmSmooth;

	private bool mClutchEffect;

	private DRAVATROTimer mHillAndToeTimer = new DRAVATROTimer(0.2f, "hillAndToeTimer", true);

	private float mInputThrottle;

	private float mMotorInput;

	private DRAVATROLerp mGearChangeLerp = new DRAVATROLerp();

	private float mGearboxRpm;

	private bool mGearChange;

	private bool mAutomaticTransmission;

	private PlayerVehicleController.EAutomaticGearMode mAutomaticGearMode = PlayerVehicleController.EAutomaticGearMode.eS;

	private bool mUsingNitro;

	/// <summary>
	/// Throttle multiplier while nitro is on, applied after the rev-limiter cut, so a cut still
	/// gives zero throttle.
	/// </summary>
	private float NitroConstant = 1.5f;

	public string TorqueRPM = "";

	public string PowerRPM = "";

	/// <summary>
	/// Set by OnEnable so the first in-gear blend snaps RPM to its target.
	/// </summary>
	private bool mFirstShot;

	public float mNitroLevel = 100f;

	private float mSoundEffectVolume;

	public float GearChangeSoundVolume = 1f;

	public float NitrousStartSoundVolume = 1f;

	public float NitrousMiddleSoundVolume = 1f;

	public float NitrousEndSoundVolume = 1f;

	/// <summary>
	/// Simulation time of the last gear change; under automatic transmission SetGear drops changes
	/// within 0.6 s of it.
	/// </summary>
	private float mAutoGearChangeTime;

	private bool forceMotorInputToZero;

	private bool forceMotorInputToOne;

	private float mNitriousMiddlePitchStart;

	private float mEngineRadDiffVelocity;

	private float mSimulationTime;

	private bool mSimulateOnly;

	private float mUnrealTorque;

	private bool mEngineCutOff;

	private float mEngineCutOffTimer = 1f;

	public string EngineType = string.Empty;

	public string EngineCylinder = string.Empty;

	public string EngineSize = string.Empty;

	private float mMaxStandartPower;

	private int mMaxStandartPowerRPMIndex;

	private float mMaxStandartTorque;

	public float TorqueCoefficient = 2f;

	public float AdditionalTorque;

	public float AdditionalPower;

	public int EngineCylinderType;

	public int EngineCylinderCount;

	public bool IsTurbo;

	public float MaxGaugeRPM;

	public AudioSource GearChangeSound;

	public AudioSource NitrousStartSound;

	public AudioSource NitrousMiddleSound;

	public AudioSource NitrousEndSound;

	public bool TorqueCurve500;

	public event Action<bool> OnNitroAvailableEvent;

	public event Action<int> OnShiftGearEvent;

	public event Action<bool> OnNitroEvent;

	/// <summary>
	/// Scans curve points from index 1, taking power as torque times index, then converts the best
	/// point using its RPM spacing; point 4 with torque 300 at 1000 spacing gives round(1200 × 1000
	/// / 7120.4785) = 169. Raw curve values are used, without TorqueCoefficient.
	/// </summary>
	private void CalculateMaxPowerTorque()
	{
		float maxPower = 0f;
		float maxTorque = 0f;
		int maxPowerIndex = 0;
		for (int i = 1; i < EngineTorqueCurve.Length; i++)
		{
			float torque = EngineTorqueCurve[i];
			float power = torque * i;
			if (power > maxPower)
			{
				maxPower = power;
				maxPowerIndex = i;
			}
			if (torque > maxTorque)
			{
				maxTorque = torque;
			}
		}
		int rpmStep = 1000;
		if (TorqueCurve500)
		{
			rpmStep = 500;
		}
		mMaxStandartPower = Mathf.Round(maxPower * rpmStep / 7120.4785f);
		mMaxStandartPowerRPMIndex = maxPowerIndex;
		mMaxStandartTorque = Mathf.Round(maxTorque);
	}

	/// <summary>
	/// Inverts the power formula at the max-power curve point, so AdditionalTorque there yields
	/// AdditionalPower more; CalculateMaxPowerTorque runs first to set that index.
	/// </summary>
	public void ApplyAdditionalPower(float aPower)
	{
		int rpmStep = 1000;
		if (TorqueCurve500)
		{
			rpmStep = 500;
		}
		AdditionalPower = aPower;
		CalculateMaxPowerTorque();
		AdditionalTorque = AdditionalPower * 7120.4785f / (mMaxStandartPowerRPMIndex * rpmStep);
	}

	public float GetPower()
	{
		return mMaxStandartPower + AdditionalPower;
	}

	public float GetTorque()
	{
		return mMaxStandartTorque + AdditionalTorque;
	}

	public float GetStandartPower()
	{
		return mMaxStandartPower;
	}

	public float GetStandartTorque()
	{
		return mMaxStandartTorque;
	}

	public PlayerVehicleController.EAutomaticGearMode AutomaticGearMode
	{
		get
		{
			return mAutomaticGearMode;
		}
		set
		{
			mAutomaticGearMode = value;
		}
	}

	public bool UsingNitro
	{
		get
		{
			return mUsingNitro;
		}
	}

	public bool AutomaticTransmission
	{
		get
		{
			return mAutomaticTransmission;
		}
		set
		{
			mAutomaticTransmission = value;
		}
	}

	public bool ClutchEffect
	{
		get
		{
			return mClutchEffect;
		}
	}

	public float RPM
	{
		get
		{
			return mCurrentEngineRPM;
		}
	}

	/// <summary>
	/// A request for the current gear is ignored. Under automatic transmission a change within 0.6
	/// s of the last one is dropped, and before any change the 2 s default lets it through. Every
	/// accepted change starts the clutch phase, which zeroes drive torque in forward gears until
	/// GetEngineRPM brings RPM within 50 of the new target. Gear 3 is labelled S2 or M2.
	/// </summary>
	public void SetGear(int aGear, bool fromAuto = false, bool silent = false)
	{
		if (aGear == mCurrentGear)
		{
			return;
		}
		float timeSinceAutoShift = 2f;
		if (mAutoGearChangeTime > 0f && mAutomaticTransmission)
		{
			timeSinceAutoShift = mSimulationTime - mAutoGearChangeTime;
		}
		if (!(timeSinceAutoShift > 0.6f))
		{
			return;
		}
		if (aGear > 1)
		{
			HillAndToe(aGear < mCurrentGear);
		}
		mClutchEffect = true;
		mCurrentGear = aGear;
		mGearChange = true;
		mAutoGearChangeTime = mSimulationTime;
		if (aGear == 1)
		{
			mCurrentGearStr = "N";
		}
		else if (aGear == 0)
		{
			mCurrentGearStr = "R";
		}
		else
		{
			mCurrentGearStr = (aGear - 1).ToString();
			if (mAutomaticTransmission)
			{
				mCurrentGearStr = "S" + mCurrentGearStr;
			}
			else
			{
				mCurrentGearStr = "M" + mCurrentGearStr;
			}
		}
		// Silent shifts and simulate-only runs raise no event and play no sound.
		if (!silent && !mSimulateOnly)
		{
			if (OnShiftGearEvent != null)
			{
				OnShiftGearEvent(mCurrentGear);
			}
			if (GearChangeSound != null)
			{
				GearChangeSound.volume = GearChangeSoundVolume * mSoundEffectVolume;
				if (!GearChangeSound.isPlaying)
				{
					GearChangeSound.Play();
				}
			}
		}
	}

	/// <summary>
	/// A downshift forces mMotorInput to 1 for 0.25 s, an upshift forces it to 0 for
	/// GearChangeTime, at least 0.1 s; the torque calculation still uses mInputThrottle.
	/// </summary>
	private void HillAndToe(bool shiftDown)
	{
		if (shiftDown)
		{
			forceMotorInputToOne = true;
			forceMotorInputToZero = false;
			new DelayedInvoke(this, 0.25f, delegate
			{
				forceMotorInputToOne = false;
			});
			return;
		}
		forceMotorInputToZero = true;
		forceMotorInputToOne = false;
		float cutTime = GearChangeTime;
		if (cutTime < 0.1f)
		{
			cutTime = 0.1f;
		}
		new DelayedInvoke(this, cutTime, delegate
		{
			forceMotorInputToZero = false;
		});
	}

	public int GetCurrentGear()
	{
		return mCurrentGear;
	}

	public string GetGearStr()
	{
		return mCurrentGearStr;
	}

	public void SetThrottle(float aThrottle)
	{
		mInputThrottle = aThrottle;
	}

	public float GetMotorInput()
	{
		return mMotorInput;
	}

	/// <summary>
	/// With nitro left and aUse set, plays the start sound once; once it has run 0.2 s or the
	/// middle sound is playing, the middle sound's volume moves toward its target by up to 1 per
	/// second and its pitch toward 0.3 above the baseline at 1/16 per second, advancing only on
	/// calls made while nitro is on. Otherwise it stops the start and middle sounds and plays the
	/// end sound, only if the middle sound was playing.
	/// </summary>
	public void UseNitro(bool aUse)
	{
		float effectVolume = mSoundEffectVolume * DRAVATROSingleManager<EnvManager>.Instance.GetSmoothSoundLevel();
		if (mNitroLevel > 0f && aUse)
		{
			if (OnNitroEvent != null)
			{
				OnNitroEvent(true);
			}
			mUsingNitro = true;
			if (NitrousStartSound != null && NitrousMiddleSound != null)
			{
				if (!NitrousStartSound.isPlaying && !NitrousMiddleSound.isPlaying)
				{
					NitrousStartSound.volume = NitrousStartSoundVolume * effectVolume;
					NitrousStartSound.Play();
				}
				if (!(NitrousStartSound.time > 0.2f) && !NitrousMiddleSound.isPlaying)
				{
					return;
				}
				float middleVolume = NitrousMiddleSoundVolume * effectVolume;
				NitrousMiddleSound.volume = Mathf.MoveTowards(NitrousMiddleSound.volume, middleVolume, Time.deltaTime);
				NitrousMiddleSound.pitch = Mathf.MoveTowards(NitrousMiddleSound.pitch, mNitriousMiddlePitchStart + 0.3f, Time.deltaTime / 16f);
				if (!NitrousMiddleSound.isPlaying)
				{
					NitrousMiddleSound.Play();
				}
			}
		}
		else
		{
			// The off event fires only on a change from on to off.
			if (mUsingNitro && OnNitroEvent != null)
			{
				OnNitroEvent(false);
			}
			mUsingNitro = false;
			if (!(NitrousEndSound != null) || !(NitrousStartSound != null) || !(NitrousMiddleSound != null) || !NitrousMiddleSound.isPlaying)
			{
				return;
			}
			NitrousMiddleSound.pitch = mNitriousMiddlePitchStart;
			NitrousMiddleSound.volume = 0f;
			NitrousStartSound.Stop();
			NitrousMiddleSound.Stop();
			if (!NitrousEndSound.isPlaying)
			{
				NitrousEndSound.volume = NitrousEndSoundVolume * effectVolume;
				NitrousEndSound.Play();
			}
		}
	}

	public void SetNitroLevel(float aLevel)
	{
		if (OnNitroAvailableEvent != null)
		{
			// Availability events fire only on transitions to or from empty, tested before the new
			// level is stored and clamped to 0..100.
			// The stored old level follows, so the next Simulate doesn't report it again.
			if (aLevel == 0f)
			{
				OnNitroAvailableEvent(false);
				mOldNitroLevel = 0f;
			}
			else if (mNitroLevel == 0f)
			{
				OnNitroAvailableEvent(true);
				mOldNitroLevel = aLevel;
			}
		}
		mNitroLevel = aLevel;
		mNitroLevel = Mathf.Clamp(mNitroLevel, 0f, 100f);
	}

	public float GetNitroLevel()
	{
		return mNitroLevel;
	}

	/// <summary>
	/// Reports a gear change once; the flag clears on read, so a second caller in the same step
	/// sees false.
	/// </summary>
	public bool IsGearChanged()
	{
		if (mGearChange)
		{
			mGearChange = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Below a sound level of 0.05 all four sources are dropped, so every later null check skips
	/// sound and mSoundEffectVolume stays 0.
	/// </summary>
	private void Awake()
	{
		mFirstShot = false;
		if (DRAVATROSingletone<PlayerData>.Instance.SoundLevel < 0.05f)
		{
			GearChangeSound = null;
			NitrousStartSound = null;
			NitrousEndSound = null;
			NitrousMiddleSound = null;
			return;
		}
		mSoundEffectVolume = DRAVATROSingletone<PlayerData>.Instance.SoundLevel;
		if (NitrousMiddleSound != null)
		{
			mNitriousMiddlePitchStart = NitrousMiddleSound.pitch;
		}
	}

	private void OnEnable()
	{
		mFirstShot = true;
	}

	/// <summary>
	/// Order matters: RPM comes first, its change feeds the inertial term of CalculateEngineTorque,
	/// and the previous RPM is stored only after both have used it. Output is engine torque × gear
	/// ratio × final ratio × loss ratio; 200 × 3 × 4.13 × 0.9 ≈ 2230.
	/// </summary>
	public float Simulate(float dt, float aGearboxRpm, bool simulateOnly = false)
	{
		if (simulateOnly)
		{
			// Overwrites the field, so the shorter blend also holds for later calls.
			GearChangeTime = 0.03f;
		}
		mGearboxRpm = aGearboxRpm;
		mSimulateOnly = simulateOnly;
		mCurrentEngineRPM = GetEngineRPM(dt);
		if (!(mCurrentEngineRPM >= MinEngineRPM))
		{
			mCurrentEngineRPM = MinEngineRPM;
		}
		if (mCurrentGear == 1)
		{
			mEngineEngineRadDiff = 0f;
		}
		else
		{
			// Step change in rad/s, clamped to ±10 and smoothed over about 0.2 s so a shift's RPM
			// jump doesn't spike inertial torque.
			float radDiff = rpmToRds(mCurrentEngineRPM - mPreviousEngineRPM);
			float clampedRadDiff = Mathf.Clamp(radDiff, -10f, 10f);
			mEngineEngineRadDiff = Mathf.SmoothDamp(mEngineEngineRadDiff, clampedRadDiff, ref mEngineRadDiffVelocity, 0.2f, float.PositiveInfinity, dt);
		}
		mEngineProducedTorque = CalculateEngineTorque(dt);
		float wheelTorque = mEngineProducedTorque * GearRatio[mCurrentGear] * GetFinalRatio();
		wheelTorque *= EngineToWheelTorqueLoseRatio;
		// During the clutch phase forward gears deliver nothing; reverse and neutral are not
		// zeroed here.
		if (mClutchEffect && mCurrentGear > 1)
		{
			wheelTorque = 0f;
		}
		mPreviousEngineRPM = mCurrentEngineRPM;
		HandleAutomaticGearMaxPowerMode();
		HandleNitro(dt);
		mSimulationTime += dt;
		return wheelTorque;
	}

	public bool IsEngineCutOff()
	{
		return mCurrentEngineRPM > MaxEngineRPM - 50f;
	}

	public bool IsEngineCutOff2()
	{
		return mCurrentEngineRPM > MaxEngineRPM - 250f && mInputThrottle > 0.01f;
	}

	public float GetUnrealTorque()
	{
		return mUnrealTorque;
	}

	/// <summary>
	/// In neutral the engine spins freely: last step's produced torque over inertia, times dt, is a
	/// change in angular speed, converted to RPM and added to the previous RPM. In gear the target
	/// is gearbox RPM × gear ratio × final ratio; within 1000 RPM and outside a clutch phase it is
	/// taken directly, otherwise RPM blends toward it.
	/// </summary>
	private float GetEngineRPM(float dt)
	{
		float targetRpm = 0f;
		if (mCurrentGear == 1)
		{
			targetRpm = RdsToRpm(mEngineProducedTorque / EngineInertia * dt) + mPreviousEngineRPM;
			mRpmForInternalUsage = targetRpm;
		}
		else
		{
			targetRpm = mGearboxRpm * GearRatio[mCurrentGear] * GetFinalRatio();
			if (Mathf.Abs(targetRpm - mRpmForInternalUsage) < 1000f && !mClutchRpmSmooth && !mClutchEffect)
			{
				mRpmForInternalUsage = targetRpm;
				mGearChangeLerp.Reset();
				mGearChangeLerp.From = targetRpm;
			}
			else
			{
				// Blend time is 0.6 s in reverse and first gear; above first gear it is 0.2 s when
				// RPM must rise and GearChangeTime when it must fall.
				float time = 0.6f;
				if (mCurrentGear > 2)
				{
					if (targetRpm > mRpmForInternalUsage)
					{
						time = 0.2f;
					}
					else
					{
						time = GearChangeTime;
					}
				}
				if (mFirstShot)
				{
					mRpmForInternalUsage = targetRpm;
					mGearChangeLerp.To = targetRpm;
					mGearChangeLerp.Reset();
					mGearChangeLerp.From = targetRpm;
					mFirstShot = false;
				}
				else
				{
					mGearChangeLerp.To = targetRpm;
					mRpmForInternalUsage = mGearChangeLerp.Lerp(dt, time);
				}
				mClutchRpmSmooth = true;
				if (Mathf.Abs(targetRpm - mRpmForInternalUsage) < 50f)
				{
					mClutchRpmSmooth = false;
					if (mClutchEffect)
					{
						mClutchEffect = false;
					}
				}
			}
		}
		return mRpmForInternalUsage;
	}

	/// <summary>
	/// Friction is EngineFriction × (0.7 × rad/s + 1.5), so 0.2 at 3000 RPM (314 rad/s) gives about
	/// 44.3, and it is dropped within 20 RPM of idle. Full throttle cancels friction; zero throttle
	/// leaves it as engine braking.
	/// </summary>
	private float CalculateEngineTorque(float dt)
	{
		float engineRds = rpmToRds(mCurrentEngineRPM);
		mEngineDampingTorque = EngineFriction * engineRds * 0.7f + EngineFriction * 1.5f;
		if (mCurrentEngineRPM < MinEngineRPM + 20f && mCurrentEngineRPM > -MinEngineRPM)
		{
			mEngineDampingTorque = 0f;
		}
		if (mCurrentGear == 1)
		{
			mEngineInertialTorque = 0f;
		}
		else
		{
			mEngineInertialTorque = mEngineEngineRadDiff / dt * 0.5f;
		}
		float throttle = mInputThrottle;
		if (forceMotorInputToZero)
		{
			mMotorInput = 0f;
		}
		else if (forceMotorInputToOne)
		{
			mMotorInput = 1f;
		}
		// Passing MaxEngineRPM restarts the timer at 0, and throttle is then cut each step until
		// dt sums reach 0.2 s; the timer starts at 1, so nothing is cut before the limiter is
		// first hit.
		if (mCurrentEngineRPM > MaxEngineRPM)
		{
			mEngineCutOff = true;
			mEngineCutOffTimer = 0f;
		}
		if (mEngineCutOff || mEngineCutOffTimer < 0.2f)
		{
			mEngineCutOff = false;
			throttle = 0f;
			mEngineCutOffTimer += dt;
			mMotorInput = 0f;
		}
		else if (!forceMotorInputToOne && !forceMotorInputToZero)
		{
			mMotorInput = mInputThrottle;
		}
		if (mUsingNitro)
		{
			throttle *= NitroConstant;
		}
		mCurrentEnginePureTorque = GetEngineTorqeAtRMP(mCurrentEngineRPM);
		return (mCurrentEnginePureTorque + mEngineDampingTorque + AdditionalTorque) * throttle - mEngineDampingTorque - mEngineInertialTorque;
	}

	/// <summary>
	/// Interpolates linearly between neighbouring curve points and scales by TorqueCoefficient; at
	/// 1000 spacing, 2500 RPM takes the midpoint of points 2 and 3.
	/// </summary>
	private float GetEngineTorqeAtRMP(float rpm)
	{
		if (TorqueCurve500)
		{
			// RPM beyond the last curve point uses the last torque value without extrapolation;
			// negative RPM uses the first.
			int index500 = Mathf.FloorToInt(Mathf.Max(rpm, 0f) / 500f);
			float torque500 = EngineTorqueCurve[EngineTorqueCurve.Length - 1];
			if (index500 < EngineTorqueCurve.Length - 1)
			{
				torque500 = Mathf.Lerp(EngineTorqueCurve[index500], EngineTorqueCurve[index500 + 1], rpm / 500f - index500);
			}
			return torque500 * TorqueCoefficient;
		}
		int index1000 = Mathf.FloorToInt(Mathf.Max(rpm, 0f) / 1000f);
		float torque1000 = EngineTorqueCurve[EngineTorqueCurve.Length - 1];
		if (index1000 < EngineTorqueCurve.Length - 1)
		{
			torque1000 = Mathf.Lerp(EngineTorqueCurve[index1000], EngineTorqueCurve[index1000 + 1], rpm / 1000f - index1000);
		}
		return torque1000 * TorqueCoefficient;
	}

	/// <summary>
	/// Shortness 5 leaves FinalGearRatio unchanged; the default 2 gives 1 + 0.06 × 3 = 1.18 times
	/// it.
	/// </summary>
	public float GetFinalRatio()
	{
		float shortnessFactor = 1f + 0.06f * (5 - FinalGearRatioShortness);
		return FinalGearRatio * shortnessFactor;
	}

	private void HandleAutomaticGearMaxPowerMode()
	{
		if (!mAutomaticTransmission)
		{
			return;
		}
		// Near the limiter the next gear is taken unconditionally, except from reverse.
		if (mCurrentEngineRPM > MaxEngineRPM - 50f)
		{
			if (mCurrentGear > 0 && mCurrentGear < GearRatio.Length - 1)
			{
				SetGear(mCurrentGear + 1);
			}
			return;
		}
		// Times a gear's ratio, this gives the engine RPM that gear would run at.
		float finalDriveRpm = mGearboxRpm * GetFinalRatio();
		float currentPower = (mCurrentEnginePureTorque + AdditionalTorque) * mCurrentEngineRPM / 7120.4785f;
		// Upshifts whenever the next gear gives at least the current power at its lower RPM.
		if (mCurrentGear < GearRatio.Length - 1)
		{
			int nextGear = mCurrentGear + 1;
			float nextGearRpm = finalDriveRpm * GearRatio[nextGear];
			float nextGearPower = (GetEngineTorqeAtRMP(nextGearRpm) + AdditionalTorque) * nextGearRpm / 7120.4785f;
			if (nextGearPower >= currentPower)
			{
				SetGear(nextGear);
				return;
			}
		}
		if (mCurrentGear <= 2)
		{
			return;
		}
		// Searches forward gears below the current one, skipping any that would land within 400
		// RPM of the limit and needing 0.5 more power than the best so far, so near-ties keep the
		// higher gear.
		float bestPower = currentPower;
		int bestGear = mCurrentGear;
		for (int gear = mCurrentGear - 1; gear > 1; gear--)
		{
			float gearRpm = finalDriveRpm * GearRatio[gear];
			if (gearRpm < MaxEngineRPM - 400f)
			{
				float gearPower = (GetEngineTorqeAtRMP(gearRpm) + AdditionalTorque) * gearRpm / 7120.4785f;
				if (gearPower > bestPower + 0.5f)
				{
					bestPower = gearPower;
					bestGear = gear;
				}
			}
		}
		if (bestGear < mCurrentGear)
		{
			SetGear(bestGear);
		}
	}

	/// <summary>
	/// Shifts by RPM threshold, doing nothing in neutral, reverse or below 10 final-drive RPM; D
	/// mode divides the shift point by 2.3. Scanning down from the top gear, the first gear whose
	/// ratio exceeds maxRatio, with neutral counted as 100, selects the gear above it; a downshift
	/// is taken only if its RPM stays 100 below the shift point, else the scan goes lower.
	/// </summary>
	private void HandleAutomaticGear()
	{
		if (!mAutomaticTransmission || mCurrentGear <= 1)
		{
			return;
		}
		float finalDriveRpm = mGearboxRpm * GetFinalRatio();
		if (!(finalDriveRpm <= 10f))
		{
			float shiftRpm = MaxEngineRPM - 100f;
			if (mAutomaticGearMode == PlayerVehicleController.EAutomaticGearMode.eD)
			{
				shiftRpm /= 2.3f;
			}
			float maxRatio = shiftRpm / finalDriveRpm;
			for (int gear = GearRatio.Length - 2; gear > 0; gear--)
			{
				float ratio = GearRatio[gear];
				if (gear == 1)
				{
					ratio = 100f;
				}
				if (!(ratio <= maxRatio))
				{
					if (gear + 1 < mCurrentGear)
					{
						float nextGearRpm = finalDriveRpm * GearRatio[gear + 1];
						if (nextGearRpm < shiftRpm - 100f)
						{
							SetGear(gear + 1);
							break;
						}
						continue;
					}
					SetGear(gear + 1);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Drains 10 units per second while on, so a full 100 lasts 10 s; the level isn't clamped here,
	/// so events compare against zero with &lt;= and &gt;.
	/// </summary>
	private void HandleNitro(float dt)
	{
		if (mUsingNitro)
		{
			mNitroLevel -= 10f * dt;
		}
		if (OnNitroAvailableEvent != null)
		{
			if (mNitroLevel > 0f && mOldNitroLevel <= 0f)
			{
				OnNitroAvailableEvent(true);
			}
			else if (mOldNitroLevel > 0f && mNitroLevel <= 0f)
			{
				OnNitroAvailableEvent(false);
			}
		}
		mOldNitroLevel = mNitroLevel;
	}

	/// <summary>
	/// 9.5493 is 60 / 2π, converting RPM to rad/s.
	/// </summary>
	private float rpmToRds(float rpm)
	{
		return rpm / 9.5493f;
	}

	private float RdsToRpm(float rds)
	{
		return rds * 9.5493f;
	}
}
