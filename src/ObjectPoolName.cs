/// <summary>
/// Pool keys fall in two ranges, 100 to 104 and 201 to 207. The enemy pool numbers do not track
/// EnemyType values: Flyer is 3 but EnemyFlyer is 202.
/// </summary>
public enum ObjectPoolName
{
	Arrow = 100,
	EnemyKillParticle = 101,
	ComboElement = 102,
	WarningElement = 103,
	NewPool = 104,
	EnemyCommon = 201,
	EnemyFlyer = 202,
	EnemyCharger = 203,
	EnemyDestroyer = 204,
	EnemyBarrier = 205,
	EnemySplitter = 206,
	KittyColaBall = 207,
}
