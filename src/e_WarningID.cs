/// <summary>
/// Warning ids, with No_Warning 0 as the default and two battle warnings after it.
/// </summary>
public enum e_WarningID
{
	No_Warning = 0,
	Next_Battle = 1,
	Epic_Battle = 2,
}
