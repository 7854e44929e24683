/// <summary>
/// Distinguishes normal levels from hard ones; Normal is the default value 0.
/// </summary>
public enum LevelType { Normal , Hard}
