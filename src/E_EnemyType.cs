/// <summary>
/// Enemy kinds: two bug variants and the poison flower.
/// </summary>
public enum E_EnemyType{ LazyBug, UberLazyBug, PoisonFlower }
