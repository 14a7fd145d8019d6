/// <summary>
/// Three background themes, numbered 0 to 2 in declaration order.
/// </summary>
public enum BackgroundStyle
{
	Forest = 0,
	Village = 1,
	Castle = 2,
}
