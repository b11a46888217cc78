/// <summary>
/// Nine screen anchor points forming a 3×3 grid, listed row by row from the upper left.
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
