/*
 * A trigger volume that acts when a vehicle enters during the morning or evening; at any other
 * time of day it does nothing. In the morning it sets the entering vehicle's lamps to switchOn.
 * For the player vehicle, at either time, it can also tell the time-of-day system to enter or
 * leave tunnel lighting.
 */
using UnityEngine;

public class LightSwitcher : MonoBehaviour
{
    public bool switchOn;
    public bool envLightReduce;
    public bool envLightResume;

	// Use this for initialization
	void Start ()
    {

	}

    void OnTriggerEnter(Collider other)
    {
        bool isMorning = DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType == GameScenario.ETimeOfDayType.eMORNING;
        bool isEvening = DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType == GameScenario.ETimeOfDayType.eEVENING;

        if (isMorning || isEvening)
        {
            // Vehicles are told apart by collider layer. AI lamps are toggled only when their
            // current state differs from switchOn.
            if (other.gameObject.layer == Config.Layers.AIVehicleLayer)
            {
                if (isMorning)
                {
                    AIVehicle vehicle = VehicleManager.GetAIVehicleByCollider(other);

                    if (vehicle != null)
                    {
                        bool light = vehicle.LampState();

                        if (switchOn && !light)
                        {
                            vehicle.OpenLamps(true);
                        }

                        if (!switchOn && light)
                        {
                            vehicle.OpenLamps(false);
                        }
                    }
                }
            }
            else if (other.gameObject.layer == Config.Layers.PlayerVehicleLayer)
            {
                if (isMorning)
                {
                    VehicleManager.PlayerVehicleInterface.SetLights(switchOn);
                }

                // envLightReduce wins if both flags are set. The second argument is 1 in the
                // evening and 0 in the morning.
                if (envLightReduce)
                {
                    TimeOfDayManager.Instance.SetTunnel(true, isEvening ? 1 : 0);
                }
                else if (envLightResume)
                {
                    TimeOfDayManager.Instance.SetTunnel(false, isEvening ? 1 : 0);
                }
            }
            else if (other.gameObject.layer == Config.Layers.OpponentVehicleLayer)
            {
                if (isMorning)
                {
                    VehicleManager.OpponontVehicleController.SetLamp(switchOn);
                }
            }
        }
    }
}
