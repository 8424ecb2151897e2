/// <summary>
/// Achievement visibility states: UNLOCKED is 0, REVEALED is 1 and HIDDEN is 2, by declaration
/// order.
/// </summary>
public enum GPAchievementState
{
	STATE_UNLOCKED,
	STATE_REVEALED,
	STATE_HIDDEN,
}
