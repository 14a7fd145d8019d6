/*
 * Builds each popup as a prefab object, attaches its popup component, sets its fields and
 * registers it in Resources under the path from its PopupId. Register calls one builder per popup;
 * each goes through Popup<T>, which fixes the size, the fade and decor flags and the registration,
 * then adds its own children. The language item prefab is built once and shared by the settings
 * and pause popups. Close buttons come from AddCloseButton, which RateUs, Resume and Revive do not
 * call.
 */
using System.ComponentModel;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Every popup prefab, registered under its PopupId's [Description] path (YesNo and Ok are never
/// opened). Each close button calls CloseSelf.
/// </summary>
public static class Popups
{
    public static void Register()
    {
        // Built first because both settings-style popups below take this same prefab.
        var languageItem = LanguageItem();
        Settings<SettingsPopup>(PopupId.Settings, languageItem);
        Settings<PausePopup>(PopupId.Pause, languageItem);
        Resume();
        Help();
        Info();
        RateUs();
        GetCola();
        Revive();
        DebugSettings();
    }

    private static T Popup<T>(PopupId id, bool closedByFade = true, bool customDecor = false) where T : GenericPopup
    {
        // Reads the [Description] on the enum member by reflection; a member without one makes the
        // [0] index throw.
        var path = ((DescriptionAttribute)typeof(PopupId).GetField(id.ToString())
            .GetCustomAttributes(typeof(DescriptionAttribute), false)[0]).Description;
        // The prefab is named after the text past the last '/', so a path like A/B/Name gives
        // Name; a path without '/' is used whole, since LastIndexOf returns -1.
        var go = Builder.Prefab(path.Substring(path.LastIndexOf('/') + 1));
        ((RectTransform)go.transform).sizeDelta = new Vector2(900, 1300);
        var popup = go.AddComponent<T>();
        // Only Resume and Revive pass false here and true for custom decor; every other popup
        // keeps the defaults.
        popup.CanBeClosedByClickOnFade = closedByFade;
        popup.HasCustomDecor = customDecor;
        // Registered under the full path, not the short prefab name.
        Resources.Register(path, go);
        return popup;
    }

    private static void AddCloseButton(GenericPopup popup)
    {
        // Near the top-right corner of the 900 by 1300 popup, 100 units square.
        Builder.Button("CloseSelf", popup.transform, popup.CloseSelf, "CloseButton", 400, 600, 100, 100);
    }

    private static LanguageSelectItem LanguageItem()
    {
        var item = Builder.Prefab("LanguageSelectItem");
        // The label starts empty and the selected mark hidden.
        item.AddComponent<Image>().sprite = new Sprite("LanguageItem");
        var mark = Builder.Image("selectedMark", item.transform, "LanguageSelected").gameObject;
        mark.SetActive(false);
        return item.AddComponent<LanguageSelectItem>()
            .Set("label", Builder.Text("label", item.transform, "")).Set("selectedMark", mark);
    }

    /// <summary>
    /// The constraint lets PausePopup share this builder, as it derives from SettingsPopup.
    /// </summary>
    private static void Settings<T>(PopupId id, LanguageSelectItem languageItem) where T : SettingsPopup
    {
        var popup = Popup<T>(id);
        var t = popup.transform;
        // The music and sound toggles sit side by side at x -150 and 150.
        popup.Set("languagesContainer", Builder.Ui("languagesContainer", t, 800, 400, 0, 300))
            .Set("prefab", languageItem)
            .Set("musicToggle", Toggle("musicToggle", t, popup.OnMusicChanged, "Music", -150))
            .Set("soundToggle", Toggle("soundToggle", t, popup.OnSoundChanged, "Sound", 150))
            .Set("debugButton", Builder.Button("debugButton", t, popup.OnDebugSettingsClick, "DebugButton", 0, -400).gameObject);
        AddCloseButton(popup);
    }

    private static MyToggleController Toggle(string name, Transform parent, UnityAction<bool> onChanged, string sprite, float x)
    {
        // The sprite name doubles as a stem: "Music" uses Music for the frame and MusicOn and
        // MusicOff for the two state images.
        var toggle = Builder.Image(name, parent, sprite, 200, 100, x, -100).gameObject.AddComponent<MyToggleController>();
        toggle.onValueChanged.AddListener(onChanged);
        return toggle.Set("onState", Builder.Image("onState", toggle.transform, sprite + "On").gameObject)
            .Set("offState", Builder.Image("offState", toggle.transform, sprite + "Off").gameObject);
    }

    private static void Resume()
    {
        // Not closed by the fade, and no close button is added, so only the popup's own code
        // closes it.
        var popup = Popup<ResumePopup>(PopupId.Resume, false, true);
        popup.Set("text", Builder.Text("text", popup.transform, "")).Set("maxTicks", 3).Set("timeForResume", 3f);
    }

    /// <summary>Three pages a view wide: the content is three views wide and scrolls two widths.</summary>
    private static void Help()
    {
        var popup = Popup<HelpPopup>(PopupId.Help);
        var scrollRect = Builder.Ui("scrollRect", popup.transform, 900, 1100).gameObject.AddComponent<ScrollRect>();
        scrollRect.content = Builder.Ui("content", scrollRect.transform, 2700, 0);
        for (int i = 0; i < 3; i++)
        {
            // Page i is centred at 450 + 900 * i, so the pages sit at 450, 1350 and 2250 across
            // the 2700-wide content.
            Builder.Image("page" + (i + 1), scrollRect.content, "HelpPage" + (i + 1), 900, 1100, 450 + 900 * i);
        }
        scrollRect.gameObject.AddComponent<HorizontalScrollSnap>();

        // One dot prefab with its CanvasGroup; the indicator gets it together with the scroll rect
        // it follows.
        var dot = Builder.Prefab("FadedRadioButton");
        dot.AddComponent<Image>().sprite = new Sprite("RadioDot");
        var fadedRadioButton = dot.AddComponent<FadedRadioButton>().Set("canvasGroup", dot.AddComponent<CanvasGroup>());
        Builder.Ui("scrollIndicator", popup.transform, 300, 60, 0, -600).gameObject.AddComponent<HelpPopupScrollIndicator>()
            .Set("itemPrefab", fadedRadioButton).Set("scrollRect", scrollRect);
        AddCloseButton(popup);
    }

    private static void Info()
    {
        var popup = Popup<InfoPopup>(PopupId.Info);
        var scrollRect = Builder.Ui("scrollRect", popup.transform, 800, 1100).gameObject.AddComponent<ScrollRectExtended>();
        // Both pointer events get an empty UnityEvent that listeners can be added to.
        scrollRect.onPointerDown = new UnityEvent();
        scrollRect.onPointerUp = new UnityEvent();
        // The content is 1500 tall in an 1100-tall view, leaving 400 to scroll; the scroll curve
        // below is linear from 0 to 1.
        scrollRect.content = Builder.Ui("content", scrollRect.transform, 800, 1500);
        Builder.Text("credits", scrollRect.content, "Thanks for playing!");
        popup.Set("autoScrollSpeed", 100f).Set("scrollCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)))
            .Set("content", scrollRect.content).Set("scrollRect", scrollRect);
        AddCloseButton(popup);
    }

    private static void RateUs()
    {
        // No close button is added; the popup can still be closed by the fade.
        var popup = Popup<RateUsPopup>(PopupId.RateUs);
        Builder.Button("OnRateClick", popup.transform, popup.OnRateClick, "RateButton", 0, -200);
        Builder.Button("OnLaterClick", popup.transform, popup.OnLaterClick, "LaterButton", 0, -450);
    }

    private static void GetCola()
    {
        var popup = Popup<GetColaPopup>(PopupId.GetCola);
        var t = popup.transform;
        // The cola item prefab has only an empty Image; the full and empty sprites are passed to
        // the popup separately.
        var colaItem = Builder.Prefab("ColaItem");
        colaItem.AddComponent<Image>();
        popup.Set("text", Builder.Text("text", t, "", 0, 450))
            .Set("numbersSprites", Builder.Sprites("ColaNumber", 1, 5))
            .Set("numberImage", Builder.Image("numberImage", t, null, 100, 100, 0, 250))
            .Set("getColaButton", Builder.Button("getColaButton", t, popup.OnGetColaClick, "GetColaButton", 0, -400))
            .Set("colaContainer", Builder.Ui("colaContainer", t, 800, 150))
            .Set("colaItemPrefab", colaItem)
            .Set("fullColaSprite", new Sprite("ColaFull"))
            .Set("emptyColaSprite", new Sprite("ColaEmpty"));
        AddCloseButton(popup);
    }

    private static void Revive()
    {
        var popup = Popup<RevivePopup>(PopupId.Revive, false, true);
        var t = popup.transform;
        var blob = Builder.Ui("animation", t, 600, 600, 0, 250).gameObject.AddComponent<SkeletonGraphic>();
        // The data asset holds one animation, revive, lasting 2 seconds, and startingAnimation
        // must use that same name.
        blob.skeletonDataAsset = SkeletonDataAsset.Create("ReviveBlob", new string[0], ("revive", 2f));
        blob.startingAnimation = "revive";
        // Clicking the animation itself calls OnBlobClick.
        blob.gameObject.AddComponent<Button>().onClick.AddListener(popup.OnBlobClick);
        var backNames = new DictionaryOfBackAndString
        {
            { BackgroundStyle.Forest, "forest" }, { BackgroundStyle.Village, "village" }, { BackgroundStyle.Castle, "castle" },
        };
        // The three fading buttons share y -350, at x -250, 0 and 250.
        popup.Set("minScoreToRevive", 1).Set("animation", blob).Set("animationTime", 3f).Set("backNames", backNames)
            .Set("bestScoreText", Builder.Text("bestScoreText", t, "", 0, 600))
            .Set("lastScoreText", Builder.Text("lastScoreText", t, "", 0, 500))
            .Set("reviveButton", FadingButton("reviveButton", t, popup.OnReviveClick, 0))
            .Set("homeButton", FadingButton("homeButton", t, popup.OnHomeClick, -250))
            .Set("restartButton", FadingButton("restartButton", t, popup.OnRestartClick, 250));
    }

    private static CanvasGroup FadingButton(string name, Transform parent, UnityAction onClick, float x)
    {
        // The sprite name is the button name with its first letter capitalised, so reviveButton
        // uses ReviveButton; only the CanvasGroup is returned, not the button.
        return Builder.Button(name, parent, onClick, char.ToUpper(name[0]) + name.Substring(1), x, -350).gameObject.AddComponent<CanvasGroup>();
    }

    private static void DebugSettings()
    {
        var popup = Popup<DebugSettingsPopup>(PopupId.DebugSettings);
        var t = popup.transform;
        // Five buttons 200 apart from y 400 down to -400, all on the DebugButton sprite.
        Builder.Button("Add5ScoreClick", t, popup.Add5ScoreClick, "DebugButton", 0, 400);
        Builder.Button("Add250ScoreClick", t, popup.Add250ScoreClick, "DebugButton", 0, 200);
        Builder.Button("Add50000ScoreClick", t, popup.Add50000ScoreClick, "DebugButton", 0, 0);
        Builder.Button("OpenRateUs", t, popup.OpenRateUs, "DebugButton", 0, -200);
        Builder.Button("OpenRevive", t, popup.OpenRevive, "DebugButton", 0, -400);
        AddCloseButton(popup);
    }
}
