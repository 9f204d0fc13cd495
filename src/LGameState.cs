/// <summary>
/// The mode of the running battle, the story or endless twin of MainUI.gameModel.
/// </summary>
public static class LGameState
{
	public static GameState State
	{
		get
		{
			return MainUI.Instance.gameModel == GameMode.Campaign ? GameState.StoryMode : GameState.EndlessMode;
		}
	}
}
