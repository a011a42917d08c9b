using UnityEngine;

public static class Config
{
	public static class Game
	{
		/// <summary>
		/// Screens as long as iPhone X's (2436x1125): the long side over 2.1 times the short one.
		/// </summary>
		public static bool IsIphoneX
		{
			get { return System.Math.Max(Screen.width, Screen.height) > System.Math.Min(Screen.width, Screen.height) * 2.1f; }
		}

		/// <summary>
		/// The x offsets of the road's four lanes from its centre.
		/// </summary>
		public static readonly float[] Lines = { -5.25f, -1.75f, 1.75f, 5.25f };

		public static readonly float GroundHeight = 0f;
	}

	public static class Layers
	{
		public const int PlayerVehicleLayer = 8;
		public const int AIVehicleLayer = 9;
		public const int OpponentVehicleLayer = 10;
	}
}
