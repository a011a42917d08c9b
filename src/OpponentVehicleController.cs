using UnityEngine;

public class OpponentVehicleController : MonoBehaviour
{
	public GameObject Lamps;

	void Awake()
	{
		// This is a single static slot, so the last opponent to wake replaces any earlier one.
		VehicleManager.OpponontVehicleController = this;
	}

	public void SetLamp(bool aOn)
	{
		Lamps.SetActive(aOn);
	}
}
