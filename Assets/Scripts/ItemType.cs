/// <summary>
/// An item's kind: NORMAL is the only value, and Item's default.
/// </summary>
public enum ItemType
{
	NORMAL
}
