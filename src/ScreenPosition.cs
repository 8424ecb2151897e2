/// <summary>
/// A row-major three-by-three grid: the upper row is 0 to 2, the middle row 3 to 5, the lower row 6
/// to 8.
/// </summary>
public enum ScreenPosition
{
	UpperLeft,
	UpperMiddle,
	UpperRight,

	Left,
	Middle,
	Right,

	LowerLeft,
	LowerMiddle,
	LowerRight
}
