using UnityEngine;

/// <summary>
/// Holds what the game remembers between scenes for as long as it runs.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager instance;

	/// <summary>
	/// Whether the save was loaded this session.
	/// </summary>
	public bool Initialized;

	/// <summary>
	/// Whether the main menu has been visited, so it opens on the main panel.
	/// </summary>
	public bool mainMenu2;

	/// <summary>
	/// Index of the chosen player.
	/// </summary>
	public int CurrentPlayer;

	public static GameManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("GameManager").AddComponent<GameManager>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
}
