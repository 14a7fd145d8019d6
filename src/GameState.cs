/// <summary>
/// The default value None is 0, and Loading, Menu and Action follow as 1 to 3.
/// </summary>
public enum GameState
{
	None = 0,
	Loading = 1,
	Menu = 2,
	Action = 3,
}
