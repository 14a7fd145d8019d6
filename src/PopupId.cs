/*
 * Names each popup with an id from 0 to 10 and, through a Description attribute, a path under
 * Prefabs/UI/Popups whose last segment is the member name followed by Popup.
 */
using System.ComponentModel;

public enum PopupId
{
	[Description("Prefabs/UI/Popups/YesNoPopup")]
	YesNo = 0,
	[Description("Prefabs/UI/Popups/OkPopup")]
	Ok = 1,
	[Description("Prefabs/UI/Popups/SettingsPopup")]
	Settings = 2,
	[Description("Prefabs/UI/Popups/HelpPopup")]
	Help = 3,
	[Description("Prefabs/UI/Popups/InfoPopup")]
	Info = 4,
	[Description("Prefabs/UI/Popups/ResumePopup")]
	Resume = 5,
	[Description("Prefabs/UI/Popups/PausePopup")]
	Pause = 6,
	[Description("Prefabs/UI/Popups/RateUsPopup")]
	RateUs = 7,
	[Description("Prefabs/UI/Popups/GetColaPopup")]
	GetCola = 8,
	[Description("Prefabs/UI/Popups/RevivePopup")]
	Revive = 9,
	[Description("Prefabs/UI/Popups/DebugSettingsPopup")]
	DebugSettings = 10,
}
