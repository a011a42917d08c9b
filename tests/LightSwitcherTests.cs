/*
 * Sends OnTriggerEnter to LightSwitcher objects for vehicles told apart by layer. On entry the
 * switcher sets vehicle lamps to its switchOn flag in the morning only. When the player enters, it
 * switches TimeOfDayManager's active lighting object to a reduced or resumed variant. Race builds
 * the lighting and three vehicles with their lamps off.
 */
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
		// The asserts show index 0 as morning, 1 as evening, and 2 and 3 as their reduced
		// counterparts.
		mLightings = new[] { Lamps(), Lamps(), Lamps(), Lamps() };
		lighting.Lightings = mLightings;
		lighting.gameObject.SetActive(true);
		// Each car carries a Collider, which is what the trigger message hands over.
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
		// SendMessage stands in for physics, passing the vehicle's collider as a trigger would.
		aSwitcher.gameObject.SendMessage("OnTriggerEnter", aVehicle.GetComponent<Collider>());
	}

	private void EnterAll(LightSwitcher aSwitcher)
	{
		Enter(aSwitcher, mAI);
		Enter(aSwitcher, mOpponent);
		Enter(aSwitcher, mPlayerCar);
	}

	private void AssertLamps(bool aOn)
	{
		Assert.Equal(aOn, mAI.LampState());
		// The AI car's lamps are read through LampState, and the other two through their Lamps
		// objects.
		Assert.Equal(aOn, mOpponent.Lamps.activeSelf);
		Assert.Equal(aOn, mPlayerCar.Lamps.activeSelf);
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
		// Reduce turns lighting 0 into 2 and switches the lamps on. A later resume switcher turns
		// them off and goes back to 0.
		EnterAll(Switcher(true, true, false));
		AssertLamps(true);
		Assert.Equal(2, ActiveLighting());
		EnterAll(Switcher(false, false, true));
		AssertLamps(false);
		Assert.Equal(0, ActiveLighting());
	}

	[Fact]
	public void Evening_SwitchesTunnelLightingButNoLamps()
	{
		Race(GameScenario.ETimeOfDayType.eEVENING);
		Assert.Equal(1, ActiveLighting());
		// In the evening the lamps stay off even though switchOn is true.
		EnterAll(Switcher(true, true, false));
		AssertLamps(false);
		Assert.Equal(3, ActiveLighting());
	}

	[Fact]
	public void ReduceWinsOverResume_AndOtherLayersChangeNothing()
	{
		Race(GameScenario.ETimeOfDayType.eMORNING);
		LightSwitcher both = Switcher(true, true, true);
		// A car on layer 0 changes nothing. The player entering a switcher with both flags ends at
		// lighting 2, so reduce is applied over resume.
		Enter(both, Car(0).transform);
		Assert.Equal(0, ActiveLighting());
		Enter(both, mPlayerCar);
		Assert.Equal(2, ActiveLighting());
	}
}
