using UnityEngine;

/// <summary>
/// Base of the scene's managers: Instance is the scene's one, or a new GameObject holding one when the
/// scene has none.
/// </summary>
public class DRAVATROSingleManager<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance
	{
		get
		{
			T instance = FindObjectOfType<T>();
			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
