/// <summary>
/// The race being played: its time of day and whether it is single or multiplayer.
/// </summary>
public class GameScenario
{
	public enum ETimeOfDayType
	{
		eMORNING,
		eEVENING,
	}

	public enum EModeType
	{
		eSINGLEPLAYER,
		eMULTIPLAYER,
	}

	public ETimeOfDayType TimeOfDayType;
	public EModeType ModeType;
}
