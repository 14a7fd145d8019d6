using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one popup at a time on the popup layer, with the full-screen fade behind it and the
/// shared frame unless the popup has its own decor.
/// </summary>
public class UiManager
{
    public readonly Signal<PopupId> OnPopupOpen = new Signal<PopupId>();

    private readonly Transform popupLayer;
    private readonly Button popupFade;
    private readonly GameObject popupFrame;

    private GenericPopup currentPopup;

    public UiManager(Transform popupLayer, Button popupFade, GameObject popupFrame)
    {
        this.popupLayer = popupLayer;
        this.popupFade = popupFade;
        this.popupFrame = popupFrame;

        popupFade.onClick.AddListener(OnFadeClick);
        popupFade.gameObject.SetActive(false);
        popupFrame.SetActive(false);
    }

    /// <summary>
    /// Closes the popup open, then instantiates the prefab at the id's Description path and
    /// activates it with the data.
    /// </summary>
    public void Open(PopupId id, object data = null)
    {
        Hide();

        var prefab = Resources.Load<GameObject>(GetPath(id));
        currentPopup = Object.Instantiate(prefab, popupLayer).GetComponent<GenericPopup>();

        popupFade.gameObject.SetActive(true);
        popupFrame.SetActive(!currentPopup.HasCustomDecor);

        currentPopup.Activate(data);
        OnPopupOpen.Invoke(id);
    }

    public void Hide()
    {
        if (currentPopup != null)
        {
            Object.Destroy(currentPopup.gameObject);
        }

        currentPopup = null;
        popupFade.gameObject.SetActive(false);
        popupFrame.SetActive(false);
    }

    private void OnFadeClick()
    {
        if (currentPopup != null && currentPopup.CanBeClosedByClickOnFade)
        {
            currentPopup.CloseSelf();
        }
    }

    private static string GetPath(PopupId id)
    {
        var field = typeof(PopupId).GetField(id.ToString());
        var description = (DescriptionAttribute)field.GetCustomAttributes(typeof(DescriptionAttribute), false)[0];
        return description.Description;
    }
}
