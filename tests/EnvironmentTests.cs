/*
 * Tests RoadCubeMapInfo, which registers its collider in a static dictionary when woken, chooses a
 * cubemap from the time of day and tunnel state, and removes the entry when destroyed. It also
 * tests LensFlareAdjustment, which rescales a flare's brightness every frame by its distance to
 * the main camera.
 */
using UnityEngine;
using Xunit;

public class EnvironmentTests : SceneTest
{
	[Theory]
	[InlineData(GameScenario.ETimeOfDayType.eEVENING, false, true, "Cube2")]
	[InlineData(GameScenario.ETimeOfDayType.eEVENING, true, true, "Cube")]
	[InlineData(GameScenario.ETimeOfDayType.eMORNING, false, true, "Cube")]
	[InlineData(GameScenario.ETimeOfDayType.eEVENING, false, false, "Cube")]
	public void RoadCubeMap_GivesCube2OnlyInTheEveningOutsideTunnels(GameScenario.ETimeOfDayType aTimeOfDay, bool aTunnel, bool aHasCube2, string aExpected)
	{
		DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType = aTimeOfDay;
		// The tunnel state is set before the road wakes, so the road's choice of cubemap sees it.
		TimeOfDayManager.Instance.SetTunnel(aTunnel, (int)aTimeOfDay);
		RoadCubeMapInfo road = Inactive<RoadCubeMapInfo>();
		Collider collider = road.gameObject.AddComponent<Collider>();
		road.Cube = new Cubemap { name = "Cube" };
		road.Cube2 = aHasCube2 ? new Cubemap { name = "Cube2" } : null;
		road.gameObject.SetActive(true);
		// One frame lets the road register its collider.
		Player.Frame(0.02f);
		Assert.Equal(aExpected, RoadCubeMapInfo.CubeMapsDictionary[collider].GetCube().name);
		// Destroying the road's object drops its entry, so the dictionary keeps no stale
		// colliders.
		Object.Destroy(road.gameObject);
		Assert.False(RoadCubeMapInfo.CubeMapsDictionary.ContainsKey(collider));
	}

	[Fact]
	public void LensFlare_ScaledEveryFrameByDistanceToMainCamera_DisabledKeepsItsLast()
	{
		new GameObject("Camera").AddComponent<Camera>();
		LensFlare flare = Inactive<LensFlare>();
		flare.brightness = 0.5f;
		LensFlareAdjustment adjustment = flare.gameObject.AddComponent<LensFlareAdjustment>();
		flare.transform.position = new Vector3(0f, 0f, 16f);
		flare.gameObject.SetActive(true);
		// Brightness is recomputed from the base 0.5 each frame rather than compounding: a
		// distance of 16 gives 0.5 × 2 / 4 = 0.25.
		Run(0.1f);
		Assert.Equal(0.25f, flare.brightness, 4);

		// A distance of 1 acts as 3 and a distance of 4000 acts as 1000, so the distance is held
		// within 3 to 1000.
		flare.transform.position = new Vector3(0f, 1f, 0f);
		Run(0.1f);
		Assert.Equal(0.5f * 2f / Mathf.Sqrt(3f), flare.brightness, 4);
		flare.transform.position = new Vector3(0f, 0f, 4000f);
		Run(0.1f);
		Assert.Equal(0.5f * 2f / Mathf.Sqrt(1000f), flare.brightness, 4);

		// A disabled adjustment gets no Update, so the last brightness stays.
		adjustment.enabled = false;
		flare.transform.position = new Vector3(0f, 0f, 16f);
		Run(0.1f);
		Assert.Equal(0.5f * 2f / Mathf.Sqrt(1000f), flare.brightness, 4);
	}
}
