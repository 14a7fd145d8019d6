/// <summary>
/// Two-value flag for whether score may be added; the default value 0 is allowAddScore.
/// </summary>
public enum ScoreCheck
{
	allowAddScore = 0,
	forbidAddScore = 1,
}
