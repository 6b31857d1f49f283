/// <summary>
/// Parts of the result score: diamonds, gems, time bonus and enemies.
/// </summary>
public enum ResultScoreComponent { Diamond, Gem, TimeBonus, Enemy }
