/// <summary>
/// LGameState.State yields StoryMode for Campaign and EndlessMode for every other mode.
/// </summary>
public enum GameState{StoryMode,EndlessMode}
