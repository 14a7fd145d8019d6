/// <summary>
/// Enemy kinds are numbered from 1, so the default value 0 names no member.
/// </summary>
public enum EnemyType
{
	Common = 1,
	Charger = 2,
	Flyer = 3,
	Destroyer = 4,
	Barrier = 5,
	Splitter = 6,
	KittyColaBall = 7,
}
