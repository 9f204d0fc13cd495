/// <summary>
/// The mode of the running battle, the story or endless twin of MainUI.gameMode.
/// </summary>
public static class LGameState
{
	public static GameState State
	{
		get
		{
			return MainUI.Instance.gameMode == GameMode.Campaign ? GameState.StoryMode : GameState.EndlessMode;
		}
	}
}
