/// <summary>
/// The scene names, in build order.
/// </summary>
public enum Scenes
{
	Splash,
	MainMenu,
	PlayerSelection,
	Gameplay
}
