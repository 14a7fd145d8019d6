/// <summary>
/// Enemy difficulty tiers from Easy 0 to Hard 2, with Bonus at -1 below them.
/// </summary>
public enum EnemyQuality
{
	Bonus = -1,
	Easy = 0,
	Medium = 1,
	Hard = 2,
}
