/// <summary>
/// Two-value switch telling a check whether to respect or ignore Renlania immunity.
/// </summary>
public enum EnemyRenlaniaImmunityCheck
{
	ignoreImmunity = 0,
	respectImmunity = 1,
}
