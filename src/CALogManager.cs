using UnityEngine;

/// <summary>
/// Writes the ad classes' log lines.
/// </summary>
public class CALogManager
{
	private static CALogManager _instance;

	public static CALogManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CALogManager();
			}
			return _instance;
		}
	}

	public void Log(string message)
	{
		Debug.Log(message);
	}
}
