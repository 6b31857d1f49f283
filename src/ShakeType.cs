/// <summary>
/// Events that cause a shake: ground hits, ceiling hits and moving blocks.
/// </summary>
public enum ShakeType{hitTheGround, hitTheCeling, MovingBlock}
