/// <summary>
/// Random numbers from a fixed seed, so that every peer of a multiplayer race draws the same traffic.
/// </summary>
public static class ObviousRandomVehiclePositions
{
	private static System.Random mRandom = new System.Random(20181);

	/// <summary>
	/// aMin inclusive, aMax exclusive.
	/// </summary>
	public static int Range(int aMin, int aMax)
	{
		return mRandom.Next(aMin, aMax);
	}
}
