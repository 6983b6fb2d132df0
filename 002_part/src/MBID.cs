/// <summary>
/// Message ids of MessageBox, apart from the numbered ones (21, 22).
/// </summary>
public enum MBID
{
	IAB_BUY_FAIL = 100,
	GTFO_GiveMeMore_Mask,
	GTFO_GiveMeMore_Mask1
}
