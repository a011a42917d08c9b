using UnityEngine;
using Xunit;

public class LightSwitcherTests : SceneTest
{
	private GameObject[] mLightings;
	private AIVehicle mAI;
	private PlayerVehicleController mPlayerCar;
	private OpponentVehicleController mOpponent;

	/// <summary>
	/// The race's lighting and three vehicles, their lamps off.
	/// </summary>
	private void Race(GameScenario.ETimeOfDayType aTimeOfDay)
	{
		DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType = aTimeOfDay;
		TimeOfDayManager lighting = Inactive<TimeOfDayManager>();
		mLightings = new[] { Lamps(), Lamps(), Lamps(), Lamps() };
		lighting.Lightings = mLightings;
		lighting.gameObject.SetActive(true);
		mAI = Car(Config.Layers.AIVehicleLayer).AddComponent<AIVehicle>();
		mAI.Lamps = Lamps();
		mPlayerCar = Car(Config.Layers.PlayerVehicleLayer).AddComponent<PlayerVehicleController>();
		mPlayerCar.Lamps = Lamps();
		mOpponent = Car(Config.Layers.OpponentVehicleLayer).AddComponent<OpponentVehicleController>();
		mOpponent.Lamps = Lamps();
	}

	private static GameObject Lamps()
	{
		GameObject lamps = new GameObject("Lamps");
		lamps.SetActive(false);
		return lamps;
	}

	private static GameObject Car(int aLayer)
	{
		GameObject car = new GameObject("Car");
		car.layer = aLayer;
		car.AddComponent<Collider>();
		return car;
	}

	private static void Enter(LightSwitcher aSwitcher, Component aVehicle)
	{
		aSwitcher.gameObject.SendMessage("OnTriggerEnter", aVehicle.GetComponent<Collider>());
	}

	private static LightSwitcher Switcher(bool aSwitchOn, bool aReduce, bool aResume)
	{
		LightSwitcher switcher = new GameObject("LightSwitcher").AddComponent<LightSwitcher>();
		switcher.switchOn = aSwitchOn;
		switcher.envLightReduce = aReduce;
		switcher.envLightResume = aResume;
		return switcher;
	}

	private int ActiveLighting()
	{
		return System.Array.FindIndex(mLightings, lighting => lighting.activeSelf);
	}

	[Fact]
	public void Morning_LampsFollowSwitchOn_PlayerEnteringReducesToTunnelLighting()
	{
		Race(GameScenario.ETimeOfDayType.eMORNING);
		Assert.Equal(0, ActiveLighting());
		LightSwitcher entry = Switcher(true, true, false);
		Enter(entry, mAI);
		Enter(entry, mOpponent);
		Enter(entry, mPlayerCar);
		Assert.True(mAI.LampState());
		Assert.True(mOpponent.Lamps.activeSelf);
		Assert.True(mPlayerCar.Lamps.activeSelf);
		Assert.Equal(2, ActiveLighting());

		LightSwitcher exit = Switcher(false, false, true);
		Enter(exit, mAI);
		Enter(exit, mOpponent);
		Enter(exit, mPlayerCar);
		Assert.False(mAI.LampState());
		Assert.False(mOpponent.Lamps.activeSelf);
		Assert.False(mPlayerCar.Lamps.activeSelf);
		Assert.Equal(0, ActiveLighting());
	}

	[Fact]
	public void Evening_SwitchesTunnelLightingButNoLamps()
	{
		Race(GameScenario.ETimeOfDayType.eEVENING);
		Assert.Equal(1, ActiveLighting());
		LightSwitcher entry = Switcher(true, true, false);
		Enter(entry, mAI);
		Enter(entry, mOpponent);
		Enter(entry, mPlayerCar);
		Assert.False(mAI.LampState());
		Assert.False(mOpponent.Lamps.activeSelf);
		Assert.False(mPlayerCar.Lamps.activeSelf);
		Assert.Equal(3, ActiveLighting());
	}

	[Fact]
	public void ReduceWinsOverResume_AndOtherLayersChangeNothing()
	{
		Race(GameScenario.ETimeOfDayType.eMORNING);
		LightSwitcher both = Switcher(true, true, true);
		Enter(both, Car(0).transform);
		Assert.Equal(0, ActiveLighting());
		Enter(both, mPlayerCar);
		Assert.Equal(2, ActiveLighting());
	}
}
