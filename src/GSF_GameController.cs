using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene's sounds, level time and star counter.
/// </summary>
public class GSF_GameController : MonoBehaviour
{
	[Header("Sound Effects")]
	public SFX_Objects SFX_Elements;

	[Header("Level Time")]
	public float LevelTime;

	[Header("Stars Text")]
	public Text starsText;
}
