using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One language in the settings popup: shows the language's short name and a mark while selected.
/// </summary>
public class LanguageSelectItem : MonoBehaviour, IPointerClickHandler
{
    public LanguageKind languageKind;

    [SerializeField] private Text label;
    [SerializeField] private GameObject selectedMark;

    private Action<LanguageKind> onClick;

    public void Init(LanguageKind kind)
    {
        languageKind = kind;

        var field = typeof(LanguageKind).GetField(kind.ToString());
        var attribute = (ShortLanguageAttribute)field.GetCustomAttributes(typeof(ShortLanguageAttribute), false)[0];
        label.text = attribute.ShortName;
    }

    public void ListenOnClick(Action<LanguageKind> action)
    {
        onClick += action;
    }

    public void SetAsSelected(bool isSelected)
    {
        selectedMark.SetActive(isSelected);
    }

    /// <summary>
    /// The clicked item marks itself; the listener deselects the others.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        SetAsSelected(true);
        onClick?.Invoke(languageKind);
    }
}
