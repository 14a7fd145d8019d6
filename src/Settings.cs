/*
 * Each private field is tagged with its PlayerPrefs key and default value. The constructor has
 * PlayerPrefsUtils.Fill load every field, then passes the stored language to I2 Localization. Each
 * property setter stores its field and calls PlayerPrefsUtils.Save. Some setters then raise a
 * Game.Events signal or update the audio. Game.Events is assigned before this object in
 * Game.Awake, while Game.AudioManager is assigned after it.
 */
using I2.Loc;

/// <summary>
/// Player settings and progress, read from PlayerPrefs on creation and saved after each change.
/// PlayerPrefsUtils handles only float, string, int and bool fields, so the language is kept as
/// an int.
/// </summary>
public class Settings
{
    [PlayerPrefsValue("bestScore", 0)]
    private int bestScore;
    [PlayerPrefsValue("colaAmount", 0)]
    private int colaAmount;
    [PlayerPrefsValue("language", (int)LanguageKind.English)]
    private int language;
    [PlayerPrefsValue("sessionsPlayed", 0)]
    private int sessionsPlayed;
    [PlayerPrefsValue("isFirstLaunch", true)]
    private bool isFirstLaunch;
    [PlayerPrefsValue("terrainType", 0)]
    private int terrainType;
    [PlayerPrefsValue("rateUsWasShownLastTime", 0)]
    private int rateUsWasShownLastTime;
    [PlayerPrefsValue("rateUsRequestsCount", 0)]
    private int rateUsRequestsCount;
    [PlayerPrefsValue("musicEnabled", true)]
    private bool musicEnabled;
    [PlayerPrefsValue("soundEnabled", true)]
    private bool soundEnabled;

    public Settings()
    {
        PlayerPrefsUtils.Fill(this);
        // Enum ToString gives the member name, so the default stored value becomes "English", the
        // language name handed to LocalizationManager.
        LocalizationManager.CurrentLanguage = Language.ToString();
    }

    public int BestScore
    {
        get { return bestScore; }
        set
        {
            bestScore = value;
            PlayerPrefsUtils.Save(this);
            // The field is already set and saved, so a listener that reads BestScore sees the new
            // value.
            Game.Events.BestScoreChanged.Invoke(value);
        }
    }

    public int ColaAmount
    {
        get { return colaAmount; }
        set
        {
            colaAmount = value;
            PlayerPrefsUtils.Save(this);
            Game.Events.ColaAmountChanged.Invoke(value);
        }
    }

    public LanguageKind Language
    {
        // A stored int that matches no LanguageKind member still casts; its ToString is then just
        // the digits.
        get { return (LanguageKind)language; }
        set
        {
            language = (int)value;
            PlayerPrefsUtils.Save(this);
            // The localization switches before LanguageChanged fires, so listeners that re-read
            // translated text get the new language.
            LocalizationManager.CurrentLanguage = value.ToString();
            Game.Events.LanguageChanged.Invoke(value);
        }
    }

    public int SessionsPlayed
    {
        get { return sessionsPlayed; }
        set
        {
            sessionsPlayed = value;
            PlayerPrefsUtils.Save(this);
        }
    }

    public bool IsFirstLaunch
    {
        get { return isFirstLaunch; }
        set
        {
            isFirstLaunch = value;
            PlayerPrefsUtils.Save(this);
        }
    }

    /// <summary>
    /// Index of the background for the next battle.
    /// </summary>
    public int TerrainType
    {
        get { return terrainType; }
        set
        {
            terrainType = value;
            PlayerPrefsUtils.Save(this);
        }
    }

    /// <summary>
    /// SessionsPlayed at the last time the rate-us popup was shown.
    /// </summary>
    public int RateUsWasShownLastTime
    {
        get { return rateUsWasShownLastTime; }
        set
        {
            rateUsWasShownLastTime = value;
            PlayerPrefsUtils.Save(this);
        }
    }

    public int RateUsRequestsCount
    {
        get { return rateUsRequestsCount; }
        set
        {
            rateUsRequestsCount = value;
            PlayerPrefsUtils.Save(this);
        }
    }

    public bool MusicEnabled
    {
        get { return musicEnabled; }
        set
        {
            musicEnabled = value;
            PlayerPrefsUtils.Save(this);
            // Game.AudioManager is assigned after Settings in Game.Awake, so this setter must not
            // run from the constructor.
            Game.AudioManager.UpdateMusicMute();
        }
    }

    public bool SoundEnabled
    {
        get { return soundEnabled; }
        set
        {
            soundEnabled = value;
            PlayerPrefsUtils.Save(this);
        }
    }
}
