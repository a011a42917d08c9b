// The start: does the Unity player's part for the entrance scene. It builds the scene as Unity loads
// it, runs frames of simulated time, takes one user action a line from standard input, and prints
// what the screen shows as it changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using sbkadmin;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	private const float FrameTime = 0.02f;
	private const string Actions = "Actions: accept, policy (read the privacy policy), yes, no, escape";

	private static readonly List<GameObject> sActiveInScene = new List<GameObject>();
	private static readonly List<Func<string>> sScreen = new List<Func<string>>();
	private static readonly List<string> sShown = new List<string>();

	public static void Main()
	{
		UILoadingScene loading = Add<UILoadingScene>("LoadingScene", false);
		UIWidget splash = Add<UIWidget>("DRAVATROGames", true);
		GameObject chartboost = new GameObject("Chartboost");
		chartboost.SetActive(false);
		PrivacyDialog dialog = Add<PrivacyDialog>("PrivacyDialog", true);
		dialog.Panel = Add<UIWidget>("PrivacyDialogPanel", false);
		UIMessageBox box = Add<UIMessageBox>("UIMessageBox", true);
		box.Panel = new GameObject("UIMessageBoxPanel");
		box.Panel.SetActive(false);
		box.Title = Add<UILabel>("Title", true);
		box.Message = Add<UILabel>("Message", true);
		box.YesLabel = Add<UILabel>("YesLabel", true);
		box.NoLabel = Add<UILabel>("NoLabel", true);
		Add<GameLoader>("GameLoader", true);
		Add<LocalizedStringBuilder>("LocalizedStringBuilder", true);
		Entrence entrence = Add<Entrence>("Entrence", true);
		entrence.LoadingScene = loading;
		entrence.DRAVATROGames = splash;
		entrence.Chartboost = chartboost;
		entrence.mPrivacyDialog = dialog;
		entrence.PrivacyPolicyLink = "https://example.com/privacy-policy";

		sScreen.Add(() => !splash.gameObject.activeSelf ? "Splash hidden" : (splash.alpha == 1f ? "Splash shown" : null));
		sScreen.Add(() => dialog.IsOpen() ? "Privacy dialog open (accept, policy, escape)" : "Privacy dialog closed");
		sScreen.Add(() => box.IsOpen()
			? "Message box open:\n  " + box.Message.text.Replace("\n", "\n  ") + "\n  [" + box.YesLabel.text + "] [" + box.NoLabel.text + "]"
			: "Message box closed");
		sScreen.Add(() => chartboost.activeSelf ? "Chartboost on" : "Chartboost off");
		sScreen.Add(() => loading.gameObject.activeSelf ? "Loading screen shown" : "Loading screen hidden");
		sScreen.Add(() => "Scene: " + SceneManager.GetActiveScene().name);
		foreach (Func<string> state in sScreen)
		{
			sShown.Add(state());
		}

		// As Unity loads a scene: every object is built with its fields set, then the active ones wake.
		foreach (GameObject gameObject in sActiveInScene)
		{
			gameObject.SetActive(true);
		}
		Run(5f);
		string line;
		while (!Ended() && (line = Console.ReadLine()) != null)
		{
			string action = line.Trim();
			// The message box covers the dialog while it is open.
			bool dialogTakes = dialog.IsOpen() && !box.IsOpen();
			switch (action)
			{
				case "accept" when dialogTakes:
					dialog.OnAcceptButtonClicked();
					break;
				case "policy" when dialogTakes:
					dialog.OnReadPolicyButtonClicked();
					break;
				case "accept":
				case "policy":
					Console.WriteLine("The privacy dialog is not there to take '" + action + "'.");
					break;
				case "yes" when box.IsOpen():
					box.OnYesButtonClicked();
					break;
				case "no" when box.IsOpen():
					box.OnCloseButtonClicked();
					break;
				case "yes":
				case "no":
					Console.WriteLine("No message box is open.");
					break;
				case "escape":
					Player.PressKey(KeyCode.Escape);
					break;
				default:
					Console.WriteLine(Actions);
					break;
			}
			Run(1f);
		}
	}

	private static T Add<T>(string aName, bool aActiveInScene) where T : Component
	{
		GameObject gameObject = new GameObject(aName);
		gameObject.SetActive(false);
		if (aActiveInScene)
		{
			sActiveInScene.Add(gameObject);
		}
		return gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Prints what an action changed, then runs frames for the given simulated time, printing each
	/// change of the screen.
	/// </summary>
	private static void Run(float aSeconds)
	{
		Report();
		for (float elapsed = 0f; elapsed < aSeconds && !Ended(); elapsed += FrameTime)
		{
			Player.Frame(FrameTime);
			Report();
		}
	}

	/// <summary>
	/// A state that reads null is in between (a fade) and prints nothing.
	/// </summary>
	private static void Report()
	{
		for (int i = 0; i < sScreen.Count; i++)
		{
			string now = sScreen[i]();
			if (now != null && now != sShown[i])
			{
				sShown[i] = now;
				Console.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s " + now);
			}
		}
	}

	private static bool Ended()
	{
		return Player.HasQuit || SceneManager.GetActiveScene().name == "Menu";
	}
}
