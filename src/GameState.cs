/// <summary>
/// What the game as a whole is doing (GameData.GameState).
/// </summary>
public enum GameState
{
	MainMenu,
	Playing,
	Pause,
	Death
}
