/// <summary>
/// Colors Green, Blue and Red are 1 to 3, and each shielded form is its color plus 3, for example
/// Green 1 and GreenShield 4.
/// </summary>
public enum EnemySubtype
{
	Bonus = -1,
	None = 0,
	Green = 1,
	Blue = 2,
	Red = 3,
	GreenShield = 4,
	BlueShield = 5,
	RedShield = 6,
}
