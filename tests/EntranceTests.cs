/*
 * Loads the entrance scene the way the engine would and follows its flow: a splash screen, a
 * privacy consent dialog, a confirm box worded in the system language, and loading the menu once
 * consent is given. It also covers how the language is picked up at launch, Escape handling and
 * forced orientation for a tall screen. Launch sets LANG, builds every object inactive, wires
 * Entrence's fields, then activates the splash, dialog and box before Entrence.
 */
using System;
using sbkadmin;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EntranceTests : SceneTest
{
	private const string Link = "https://example.com/privacy";

	private UILoadingScene mLoading;
	private UIWidget mSplash;
	private GameObject mChartboost;
	private PrivacyDialog mDialog;
	private UIMessageBox mBox;

	/// <summary>
	/// The entrance scene as Unity loads it: built inactive, fields set, then woken.
	/// </summary>
	private void Launch(string aLang)
	{
		// The system language is read from LANG, so it must be set before the scene wakes.
		Environment.SetEnvironmentVariable("LANG", aLang);
		mLoading = Inactive<UILoadingScene>();
		mSplash = Inactive<UIWidget>();
		mChartboost = new GameObject("Chartboost");
		mChartboost.SetActive(false);
		mDialog = Inactive<PrivacyDialog>();
		mDialog.Panel = Inactive<UIWidget>();
		mBox = Inactive<UIMessageBox>();
		mBox.Panel = new GameObject("Panel");
		mBox.Panel.SetActive(false);
		mBox.Title = Inactive<UILabel>();
		mBox.Message = Inactive<UILabel>();
		mBox.YesLabel = Inactive<UILabel>();
		mBox.NoLabel = Inactive<UILabel>();
		// Entrence is activated last, so every reference it uses is already set and the other
		// objects are awake.
		Entrence entrence = Inactive<Entrence>();
		entrence.LoadingScene = mLoading;
		entrence.DRAVATROGames = mSplash;
		entrence.Chartboost = mChartboost;
		entrence.mPrivacyDialog = mDialog;
		entrence.PrivacyPolicyLink = Link;
		// The loading screen and the extra GameObject stay inactive, and the tests read consent by
		// whether they are activated.
		mSplash.gameObject.SetActive(true);
		mDialog.gameObject.SetActive(true);
		mBox.gameObject.SetActive(true);
		entrence.gameObject.SetActive(true);
	}

	[Fact]
	public void FirstLaunch_SplashThenConsent_ReadPolicyInSystemLanguage_AcceptLoadsMenu()
	{
		Launch("de_DE.UTF-8");
		// At 0.6 s the splash is fully visible and the dialog is not yet open. By 2.6 s the splash
		// is gone and the dialog is open.
		Run(0.6f);
		Assert.True(mSplash.gameObject.activeSelf && mSplash.alpha == 1f);
		Assert.False(mDialog.IsOpen());
		Run(2f);
		Assert.False(mSplash.gameObject.activeSelf);
		Assert.True(mDialog.IsOpen());

		mDialog.OnReadPolicyButtonClicked();
		Assert.True(mBox.IsOpen());
		Assert.Equal("Sie verlassen das Spiel, um die Datenschutzerklärung zu lesen.\n\nMöchten Sie fortfahren?", mBox.Message.text);
		Assert.Equal("Ja", mBox.YesLabel.text);
		Assert.Equal("Nein", mBox.NoLabel.text);
		// Yes opens the policy link and closes the box, but the scene stays where it is.
		mBox.OnYesButtonClicked();
		Assert.Equal(Link, Player.OpenedUrl);
		Assert.False(mBox.IsOpen());
		Assert.NotEqual("Menu", SceneManager.GetActiveScene().name);

		// Accept stores consent in PlayerData, activates the extra GameObject and the loading
		// screen, and switches to "Menu".
		mDialog.OnAcceptButtonClicked();
		Assert.False(mDialog.IsOpen());
		Assert.True(DRAVATROSingletone<PlayerData>.Instance.PrivacyPolicyAccepted);
		Assert.True(mChartboost.activeSelf);
		Assert.True(mLoading.gameObject.activeSelf);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AlreadyAccepted_GoesStraightToMenuWithoutDialog()
	{
		// With consent already stored, the splash time still passes: the scene is not "Menu" at
		// 2.5 s but is by 3 s, and no dialog opens.
		DRAVATROSingletone<PlayerData>.Instance.PrivacyPolicyAccepted = true;
		Launch("en_US.UTF-8");
		Run(2.5f);
		Assert.NotEqual("Menu", SceneManager.GetActiveScene().name);
		Run(0.5f);
		Assert.False(mDialog.IsOpen());
		Assert.True(mChartboost.activeSelf);
		Assert.True(mLoading.gameObject.activeSelf);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SystemLanguage_TakenOnlyBeforeFirstPlayedVersionIsSet_OthersGiveEnglish()
	{
		// Player.Reset does not touch PlayerData, so the stored language carries over between
		// launches. Japanese falls back to English, Turkish is taken, and French is ignored once
		// FirstPlayedVersion is set.
		DRAVATROSingletone<PlayerData>.Instance.Language = (int)ELanguage.Russia;
		Launch("ja_JP.UTF-8");
		Assert.Equal((int)ELanguage.English, DRAVATROSingletone<PlayerData>.Instance.Language);

		Player.Reset();
		Launch("tr_TR.UTF-8");
		Assert.Equal((int)ELanguage.Turkey, DRAVATROSingletone<PlayerData>.Instance.Language);

		DRAVATROSingletone<PlayerData>.Instance.FirstPlayedVersion = 100;
		Player.Reset();
		Launch("fr_FR.UTF-8");
		Assert.Equal((int)ELanguage.Turkey, DRAVATROSingletone<PlayerData>.Instance.Language);
	}

	[Fact]
	public void Escape_ClosesMessageBoxFirst_ThenQuitsFromDialog()
	{
		Launch("en_US.UTF-8");
		Run(3f);
		mDialog.OnReadPolicyButtonClicked();
		// A press lasts one frame: the first Escape only closes the box, a frame with no key does
		// nothing, and a second Escape with only the dialog open quits without opening any link.
		Player.PressKey(KeyCode.Escape);
		Player.Frame(0.02f);
		Assert.False(mBox.IsOpen());
		Assert.False(Player.HasQuit);
		Player.Frame(0.02f);
		Assert.False(Player.HasQuit);

		Player.PressKey(KeyCode.Escape);
		Player.Frame(0.02f);
		Assert.True(Player.HasQuit);
		Assert.Null(Player.OpenedUrl);
	}

	[Fact]
	public void IphoneXScreen_TurnsLandscapeLeft()
	{
		// A 1920×1080 screen keeps AutoRotation, while a 1125×2436 screen at launch is turned to
		// LandscapeLeft, and changing the resolution afterwards does not undo it.
		Screen.orientation = ScreenOrientation.AutoRotation;
		Screen.SetResolution(1920, 1080, true);
		Launch("en_US.UTF-8");
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);

		Player.Reset();
		Screen.SetResolution(1125, 2436, true);
		Launch("en_US.UTF-8");
		Screen.SetResolution(1920, 1080, true);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}
}
