/// <summary>
/// The four game phases: waiting to start, playing, over, or paused.
/// </summary>
public enum GameState { WaitingStart, GameOn, GameOver, Paused  };
