/*
 * Checks that PrefabRefs.Instance.LoadItem clones the prefab stored under the given name, gives
 * the clone the same name, places it at the position with the Euler rotation, and gives it its own
 * copies of the components. A name with an unassigned field gives null, and a name with no entry
 * throws.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PrefabTests : SceneTest
{
	[Fact]
	public void LoadItem_ClonesTheNamedCarAtThePose()
	{
		GameObject prefab = new GameObject("AudiA4");
		AIVehicle prefabCar = prefab.AddComponent<AIVehicle>();
		PrefabRefs refs = Inactive<PrefabRefs>();
		refs.AudiA4 = prefab;
		refs.gameObject.SetActive(true);

		// The rotation is passed as Euler angles and checked against localRotation.
		GameObject car = PrefabRefs.Instance.LoadItem("AudiA4", new Vector3(1f, 2f, 3f), new Vector3(0f, 90f, 0f));
		Assert.NotSame(prefab, car);
		Assert.Equal("AudiA4", car.name);
		Assert.Equal(new Vector3(1f, 2f, 3f), car.transform.position);
		Assert.True(car.transform.localRotation == Quaternion.Euler(new Vector3(0f, 90f, 0f)));
		Assert.NotNull(car.GetComponent<AIVehicle>());
		Assert.NotSame(prefabCar, car.GetComponent<AIVehicle>());
	}

	[Fact]
	public void LoadItem_UnassignedCarGivesNull_UnknownNameThrows()
	{
		// The first name is known but has no prefab assigned, so it gives null. The second has no
		// entry at all and throws KeyNotFoundException.
		Assert.Null(PrefabRefs.Instance.LoadItem("Giulia", Vector3.zero, Vector3.zero));
		Assert.Throws<KeyNotFoundException>(() => PrefabRefs.Instance.LoadItem("Trabant", Vector3.zero, Vector3.zero));
	}
}
