using UnityEngine;

public class PlayerVehicleController : MonoBehaviour
{
	public enum EAutomaticGearMode
	{
		eS,
		eD,
	}

	public GameObject Lamps;

	void Awake()
	{
		// This is a single static slot, so the last player vehicle to wake replaces any earlier
		// one.
		VehicleManager.PlayerVehicleInterface = this;
	}

	public void SetLights(bool aOn)
	{
		Lamps.SetActive(aOn);
	}
}
