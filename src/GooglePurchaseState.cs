/// <summary>
/// Purchase states, with PURCHASED at 0, which makes it the default value.
/// </summary>
public enum GooglePurchaseState
{
	PURCHASED,
	CANCELED,
	REFUNDED
}
