/*
 * Sets when an EasyButtons button is enabled: always, only in play mode, or only outside it.
 */
namespace EasyButtons
{
	public enum ButtonMode
	{
		AlwaysEnabled = 0,
		EnabledInPlayMode = 1,
		DisabledInPlayMode = 2,
	}
}
