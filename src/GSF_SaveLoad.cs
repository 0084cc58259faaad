using UnityEngine;

/// <summary>
/// Keeps SaveData.Instance in PlayerPrefs as JSON.
/// </summary>
public static class GSF_SaveLoad
{
	private const string SaveKey = "SaveData";

	public static void SaveProgress()
	{
		PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(SaveData.Instance));
	}

	/// <summary>
	/// Replaces SaveData.Instance with the saved data; without a save the defaults stay.
	/// </summary>
	public static void LoadProgress()
	{
		if (PlayerPrefs.HasKey(SaveKey))
		{
			SaveData.Instance = JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString(SaveKey));
		}
	}

	public static void DeleteProgress()
	{
		PlayerPrefs.DeleteKey(SaveKey);
	}
}
