using UnityEngine;

/// <summary>
/// The lamp state is the Lamps object's own active flag.
/// </summary>
public class AIVehicle : MonoBehaviour
{
	public GameObject Lamps;

	public bool LampState()
	{
		// This reads activeSelf, so lamps under an inactive parent still report as on.
		return Lamps.activeSelf;
	}

	public void OpenLamps(bool aOpen)
	{
		Lamps.SetActive(aOpen);
	}
}
