/// <summary>
/// Kinds of collectable items, valued from zero in declaration order.
/// </summary>
public enum CollectableItemType{
	blue_diamond,
	item_key,
	GEM_50
}
