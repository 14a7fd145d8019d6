/// <summary>
/// Three combo options: allow a combo, allow it without text, or forbid it.
/// </summary>
public enum ComboAllowedCheck
{
	allowCombo = 0,
	allowComboNoText = 1,
	forbidCombo = 2,
}
