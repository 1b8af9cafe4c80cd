/// <summary>
/// Two control modes, numbered from one, so touch is two.
/// </summary>
public enum ControlMode
{
	simple = 1,
	touch
}
