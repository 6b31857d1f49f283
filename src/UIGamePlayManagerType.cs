/// <summary>
/// Gameplay UI panel ids: Empty is zero and InGame is one.
/// </summary>
public enum UIGamePlayManagerType{
	Empty = 0,
	InGame
}
