/*
 * OutputManager.SetData sends a value on a channel to the OutputNodes bound to it. Each node sets
 * a named property, or calls a named method, on a named component of its own GameObject,
 * converting the value to the type the target needs. A parameterless SetData calls the method. The
 * tests put every target and node on one inactive object, then wake it with one frame before
 * sending.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class OutputTests : SceneTest
{
	private GameObject mTarget;
	private UILabel mLabel;
	private RoadInfo mRoad;
	private AIVehicle mCar;
	private UIMessageBox mBox;

	/// <summary>
	/// One object whose components take a string, an int, a bool argument and no argument.
	/// </summary>
	public OutputTests()
	{
		mTarget = new GameObject("Dashboard");
		// The object stays inactive so that nodes added later are configured before anything
		// wakes.
		mTarget.SetActive(false);
		mLabel = mTarget.AddComponent<UILabel>();
		mRoad = mTarget.AddComponent<RoadInfo>();
		mCar = mTarget.AddComponent<AIVehicle>();
		mCar.Lamps = new GameObject("Lamps");
		mBox = mTarget.AddComponent<UIMessageBox>();
		mBox.Panel = new GameObject("Panel");
	}

	private OutputNode Node(OutputManager.EOutputChannel aChannel, string aComponent, string aProperty, string aMethod = "", string aArgument = "")
	{
		OutputNode node = mTarget.AddComponent<OutputNode>();
		node.channel = aChannel;
		node.componentName = aComponent;
		node.PropertyName = aProperty;
		node.MethodName = aMethod;
		node.MethodArg = aArgument;
		return node;
	}

	private void Wake()
	{
		mTarget.SetActive(true);
		// One frame runs the nodes' Start before any SetData is sent.
		Player.Frame(0.02f);
	}

	[Fact]
	public void SetData_ReachesTheBoundLabelInItsFormat()
	{
		// The invariant culture makes the two-decimal format print a point, so 3.14159 becomes
		// "3.14".
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Node(OutputManager.EOutputChannel.THREE, "UILabel", "text");
		Wake();
		OutputManager.Instance.SetData(OutputManager.EOutputChannel.THREE, 3.14159f);
		Assert.Equal("3.14", mLabel.text);
	}

	[Fact]
	public void SetData_ConvertsToTheTargetsType()
	{
		// The text in prefix ends up after the value: 42 gives "42km".
		Node(OutputManager.EOutputChannel.ONE, "UILabel", "text").prefix = "km";
		Node(OutputManager.EOutputChannel.TWO, "RoadInfo", "ID");
		Node(OutputManager.EOutputChannel.FOUR, "AIVehicle", "", "OpenLamps", "System.Boolean");
		Wake();
		OutputManager.Instance.SetData(OutputManager.EOutputChannel.ONE, 42);
		Assert.Equal("42km", mLabel.text);
		// Converting -2.9 to int truncates it to -2. A string, even "7", leaves ID unchanged.
		OutputManager.Instance.SetData(OutputManager.EOutputChannel.TWO, -2.9f);
		Assert.Equal(-2, mRoad.ID);
		OutputManager.Instance.SetData(OutputManager.EOutputChannel.TWO, "7");
		Assert.Equal(-2, mRoad.ID);
		// MethodArg names the parameter type: 0.5 converts to true, 0 to false, and a bool passes
		// as it is.
		OutputManager.Instance.SetData(OutputManager.EOutputChannel.FOUR, 0.5f);
		Assert.True(mCar.LampState());
		OutputManager.Instance.SetData(OutputManager.EOutputChannel.FOUR, 0);
		Assert.False(mCar.LampState());
		OutputManager.Instance.SetData(OutputManager.EOutputChannel.FOUR, true);
		Assert.True(mCar.LampState());
	}

	[Fact]
	public void ParameterlessSetData_CallsTheBoundMethod_UnlessTheNodeIsDisabled()
	{
		OutputNode node = Node(OutputManager.EOutputChannel.FIVE, "UIMessageBox", "", "OnCloseButtonClicked");
		Wake();
		// A disabled node ignores the channel, so the box stays open until the node is enabled
		// again.
		node.enabled = false;
		OutputManager.Instance.SetData(OutputManager.EOutputChannel.FIVE);
		Assert.True(mBox.IsOpen());
		node.enabled = true;
		OutputManager.Instance.SetData(OutputManager.EOutputChannel.FIVE);
		Assert.False(mBox.IsOpen());
	}
}
