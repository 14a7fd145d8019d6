using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// An on/off switch: a click flips it and raises onValueChanged with the new value.
/// </summary>
public class MyToggleController : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private GameObject onState;
    [SerializeField] private GameObject offState;

    public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

    private bool isOn;

    /// <summary>
    /// Shows on or off; unless instant, the state shown pops in.
    /// </summary>
    public void SetState(bool value, bool instant)
    {
        isOn = value;
        onState.SetActive(value);
        offState.SetActive(!value);

        if (!instant)
        {
            var shown = value ? onState.transform : offState.transform;
            shown.DOKill();
            shown.localScale = Vector3.one * 0.8f;
            shown.DOScale(1f, 0.15f).SetEase(Ease.OutBack);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        SetState(!isOn, false);
        onValueChanged.Invoke(isOn);
    }
}
