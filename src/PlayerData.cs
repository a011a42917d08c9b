using UnityEngine;

public enum ELanguage
{
	English,
	Turkey,
	Germany,
	France,
	Spain,
	Portugal,
	Russia,
}

/// <summary>
/// The player's settings, kept in PlayerPrefs so that later launches see them.
/// </summary>
public class PlayerData
{
	/// <summary>
	/// 99999 until a version is stored.
	/// </summary>
	public int FirstPlayedVersion
	{
		get { return PlayerPrefs.GetInt("FirstPlayedVersion", 99999); }
		set { PlayerPrefs.SetInt("FirstPlayedVersion", value); }
	}

	/// <summary>
	/// An ELanguage value.
	/// </summary>
	public int Language
	{
		get { return PlayerPrefs.GetInt("Language", (int)ELanguage.English); }
		set { PlayerPrefs.SetInt("Language", value); }
	}

	public bool PrivacyPolicyAccepted
	{
		get { return PlayerPrefs.GetInt("PrivacyPolicyAccepted", 0) == 1; }
		set { PlayerPrefs.SetInt("PrivacyPolicyAccepted", value ? 1 : 0); }
	}

	public float SoundLevel
	{
		get { return PlayerPrefs.GetFloat("SoundLevel", 1f); }
	}
}
