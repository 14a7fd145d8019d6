/// <summary>
/// The settings, opened by the pause button; closing it leads to the resume countdown.
/// </summary>
public class PausePopup : SettingsPopup
{
    public class PausePopupData : SettingsPopupData
    {
    }
}
