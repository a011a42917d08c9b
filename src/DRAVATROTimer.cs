/// <summary>
/// A named timer of a given duration.
/// </summary>
public class DRAVATROTimer
{
	private float mDuration;
	private string mName;
	private bool mAutoReset;

	public DRAVATROTimer(float aDuration, string aName, bool aAutoReset)
	{
		mDuration = aDuration;
		mName = aName;
		mAutoReset = aAutoReset;
	}
}
