/// <summary>
/// Game flow states, covering pausing, tutorial pauses, portals and ending.
/// </summary>
public enum GameState{Idle, Init, Pause, Resume, GameOver, Finished, GoToMenu, TutorialPauseGame, TutorialResumeGame, PortalEnter, PortalExit}
