using UnityEngine;

/// <summary>
/// The loading screen, hidden until a load begins.
/// </summary>
public class UILoadingScene : MonoBehaviour
{
	public void LoadingAction()
	{
		gameObject.SetActive(true);
	}
}
