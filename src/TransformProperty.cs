/// <summary>
/// Picks which transform property is meant: position, rotation or scale.
/// </summary>
public enum TransformProperty
{
	POSITION,
	ROTATION,
	SCALE
}
