/*
 * Checks where RoadInfo places new vehicles on a 64-long road centred at z 100: which lanes get
 * points, one per segment at ground height, and that two fresh loads of the game give identical
 * multiplayer placements. Each road is set up inactive, then one Player.Frame runs its Start
 * before any position is asked for.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

public class RoadInfoTests : SceneTest
{
	/// <summary>
	/// A 64 long road has four segments: z offsets -32, -16, 0 and 16.
	/// </summary>
	private static RoadInfo Road(bool aDummy)
	{
		RoadInfo road = Inactive<RoadInfo>();
		road.Length = 64f;
		road.IsDummy = aDummy;
		road.transform.position = new Vector3(0f, 0f, 100f);
		road.gameObject.SetActive(true);
		// This frame runs Start on the newly active road; without it the road has not started when
		// positions are drawn.
		Player.Frame(0.02f);
		return road;
	}

	/// <summary>
	/// Each lane named gets one point in each segment, and no other lane gets any.
	/// </summary>
	private static void AssertEachSegmentOncePerLane(Vector3[] aPoints, params int[] aLanes)
	{
		Assert.Equal(aLanes.Length * 4, aPoints.Length);
		foreach (int lane in aLanes)
		{
			// Points are matched to lanes by exact x, and the segment offsets land on z 100-32=68,
			// 84, 100 and 116.
			float[] z = aPoints.Where(point => point.x == Config.Game.Lines[lane]).Select(point => point.z).OrderBy(value => value).ToArray();
			Assert.Equal(new[] { 68f, 84f, 100f, 116f }, z);
		}
		Assert.All(aPoints, point => Assert.Equal(Config.Game.GroundHeight, point.y));
	}

	[Fact]
	public void GetVehicleCreationPosition_GivesEachLaneDistinctSegments()
	{
		RoadInfo road = Road(false);
		AssertEachSegmentOncePerLane(road.GetVehicleCreationPosition(false), 0, 1, 2, 3);
		// Type 0 must give the same full lane set as the call without a type.
		AssertEachSegmentOncePerLane(road.GetVehicleCreationPosition(false, 0), 0, 1, 2, 3);
	}

	[Fact]
	public void Types1And2KeepToTheirHalf_IgnoreFirstLineDropsLane3()
	{
		RoadInfo road = Road(false);
		AssertEachSegmentOncePerLane(road.GetVehicleCreationPosition(false, 1), 0, 1);
		AssertEachSegmentOncePerLane(road.GetVehicleCreationPosition(false, 2), 2, 3);
		Vector3[] points = road.GetVehicleCreationPosition(true);
		// Three lanes times four segments gives 12.
		Assert.Equal(12, points.Length);
		Assert.DoesNotContain(points, point => point.x == Config.Game.Lines[3]);
	}

	/// <summary>
	/// A peer is a new process: here a fresh load of the game's assembly, whose statics start anew,
	/// builds a dummy multiplayer road and draws its traffic twice.
	/// </summary>
	private static Vector3[] Peer(string aName)
	{
		Player.Reset();
		// A collectible load context gives this peer its own copy of the game's statics, so its
		// types are reached only by reflection.
		Assembly game = new AssemblyLoadContext(aName, true).LoadFromAssemblyPath(typeof(RoadInfo).Assembly.Location);
		Type scenarioType = game.GetType("GameScenario");
		object scenario = game.GetType("DRAVATROSingletone`1").MakeGenericType(scenarioType).GetProperty("Instance").GetValue(null);
		FieldInfo mode = scenarioType.GetField("ModeType");
		mode.SetValue(scenario, Enum.Parse(mode.FieldType, "eMULTIPLAYER"));
		Type roadType = game.GetType("RoadInfo");
		GameObject gameObject = new GameObject("Road");
		gameObject.SetActive(false);
		object road = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(roadType).Invoke(gameObject, null);
		roadType.GetField("Length").SetValue(road, 64f);
		roadType.GetField("IsDummy").SetValue(road, true);
		gameObject.SetActive(true);
		Player.Frame(0.02f);
		MethodInfo positions = roadType.GetMethod("GetVehicleCreationPosition");
		// Two draws are joined, so peers must agree on the order of successive draws too, not just
		// the first.
		return ((Vector3[])positions.Invoke(road, new object[] { false, 0 })).Concat((Vector3[])positions.Invoke(road, new object[] { false, 0 })).ToArray();
	}

	[Fact]
	public void Multiplayer_PositionsRepeatOnEveryPeer()
	{
		Assert.Equal(Peer("first peer"), Peer("second peer"));
	}
}
