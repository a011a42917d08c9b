public interface ILensFlareAdjust
{
	/// <summary>
	/// It takes no arguments, so each implementer reads its own inputs.
	/// </summary>
	void AdjustBrightness();
}
