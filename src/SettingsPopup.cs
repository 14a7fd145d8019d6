/*
 * A settings popup that, on each activation, builds one language item per LanguageKind value and
 * marks the current language. It also sets the music and sound toggles from stored settings and
 * shows the debug button only when Game.IsDebug is set. Clicking a language stores it and
 * deselects the other items, and the toggles write straight to settings. When opened from the
 * action phase, closing opens the Resume popup instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = System.Object;

public class SettingsPopup : GenericPopup
{
    public class SettingsPopupData
    {
        public bool isOpenedFromActionPhase;
    }

    [SerializeField] private RectTransform languagesContainer;
    [SerializeField] private LanguageSelectItem prefab;
    
    [SerializeField] private GameObject debugButton;
    [SerializeField] private MyToggleController musicToggle;
    [SerializeField] private MyToggleController soundToggle;

    /// <summary>
    /// Starts as a fresh instance, so CloseSelf can read isOpenedFromActionPhase even when Activate
    /// got no settings data.
    /// </summary>
    private SettingsPopupData data = new SettingsPopupData();
    
    private List<LanguageSelectItem> languageItems;
    private LanguageKind selectedLanguage;

    public override void Activate(object data)
    {
        if (data is SettingsPopupData)
        {
            // Any other argument keeps the data from the previous activation.
            this.data = data as SettingsPopupData;
        }
        
        languageItems = new List<LanguageSelectItem>();
        
        foreach (LanguageKind kind in System.Enum.GetValues(typeof(LanguageKind)))
        {
            var item = Instantiate(prefab, languagesContainer);
            item.Init(kind);
            item.ListenOnClick(OnItemClicked);
            
            languageItems.Add(item);
            
            if (Game.Settings.Language == kind)
            {
                item.SetAsSelected(true);
                selectedLanguage = kind;
            }
        }
        
        musicToggle.SetState(Game.Settings.MusicEnabled, true);
        soundToggle.SetState(Game.Settings.SoundEnabled, true);

        debugButton.SetActive(Game.IsDebug);
    }

    public override void CloseSelf()
    {
        if (data.isOpenedFromActionPhase)
        {
            Game.UiManager.Open(PopupId.Resume);
            return;
        }
        
        base.CloseSelf();
    }

    public void OnCloseButtonClick()
    {
        CloseSelf();
    }

    public void OnDebugSettingsClick()
    {
        Game.UiManager.Open(PopupId.DebugSettings);
    }

    public void OnSoundChanged(bool value)
    {
        Game.Settings.SoundEnabled = value;
    }

    public void OnMusicChanged(bool value)
    {
        Game.Settings.MusicEnabled = value;
    }
    
    private void OnItemClicked(LanguageKind kind)
    {
        selectedLanguage = kind;

        // Only the other items are cleared here; the clicked item is not passed to SetAsSelected.
        languageItems.Where(i => i.languageKind != kind).ToList()
            .ForEach(i=>i.SetAsSelected(false));

        Game.Settings.Language = selectedLanguage;
    }
}
