using System;
using UnityEngine.SceneManagement;

public class GameLoader : DRAVATROSingleManager<GameLoader>
{
	/// <summary>
	/// Shows the loading screen through its action, then loads the Menu scene.
	/// </summary>
	public void LoadMenu(Action aLoadingAction)
	{
		aLoadingAction();
		SceneManager.LoadScene("Menu");
	}
}
