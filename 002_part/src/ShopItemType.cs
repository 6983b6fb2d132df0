/// <summary>
/// Shop items: CASH1 to CASH4 are 0 to 3, GOLD1 to GOLD4 are 4 to 7, and NORELOAD is 8.
/// </summary>
public enum ShopItemType
{
	CASH1 = 0,
	CASH2,
	CASH3,
	CASH4,
	GOLD1,
	GOLD2,
	GOLD3,
	GOLD4,
	NORELOAD
}
