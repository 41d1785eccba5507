public enum ItemType
{
	NORMAL
}
