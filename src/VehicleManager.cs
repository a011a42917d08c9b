using UnityEngine;

/// <summary>
/// Finds the race's vehicles: the player and the opponent register themselves when they wake.
/// </summary>
public static class VehicleManager
{
	public static PlayerVehicleController PlayerVehicleInterface;
	public static OpponentVehicleController OpponontVehicleController;

	public static AIVehicle GetAIVehicleByCollider(Collider aCollider)
	{
		return aCollider.GetComponent<AIVehicle>();
	}
}
