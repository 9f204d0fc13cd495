/// <summary>
/// The mode of the running battle, read from the battle type chosen in the menu: a level picked
/// from the level list is the story mode, every other battle the endless mode.
/// </summary>
public static class LGameState
{
	public static GameState State
	{
		get
		{
			if (MainUI.Instance.battleType == BattleType.Normal)
			{
				return GameState.StoryMode;
			}
			return GameState.EndlessMode;
		}
	}
}
