/// <summary>
/// Where the player is in the menu flow; kept in RALVENIXGameConstants.gameState.
/// </summary>
public enum GameStates
{
	INTRO,
	CHAPTER_SELECT,
	LEVEL_SELECT,
	GAME_PLAY,
	GAME_PAUSE,
	GAME_WIN,
	GAME_LOSE,
	STORE
}
