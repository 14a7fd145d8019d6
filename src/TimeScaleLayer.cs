/// <summary>
/// Time scale layers are numbered from 1, so the default value 0 names none of them.
/// </summary>
public enum TimeScaleLayer
{
	Common = 1,
	Unscaled = 2,
	Enemy = 3,
}
