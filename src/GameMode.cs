/// <summary>
/// Lists the game modes; None is first, so it is the default value.
/// </summary>
public enum GameMode {None,StoryMode, VersusMode,TrainingRoom,NetworkGame,SurvivalMode};
