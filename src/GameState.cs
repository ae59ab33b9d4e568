/// <summary>
/// Loading is zero, so a default GameState is Loading.
/// </summary>
public enum GameState
{
	Loading,
	MainMenu,
	Playing,
	DeathSequence,
	PostGame,
	RestartingGame
}
