/// <summary>
/// Names single axes and axis combinations, valued zero to six in order.
/// </summary>
public enum Direction
{
	X,
	Y,
	Z,
	XY,
	YZ,
	XZ,
	XYZ
}
