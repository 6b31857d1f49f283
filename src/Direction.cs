/// <summary>
/// Values are -1 and 1, so casting to int yields a sign.
/// </summary>
public enum Direction{left = -1, right = 1}
