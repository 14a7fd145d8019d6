/*
 * Builds one faded radio button for each child of the scroll content, then refreshes every
 * button's fade whenever the scroll position changes.
 */
using System.Collections.Generic;
using Assets.Scripts.Utils.ExtensionMethods;
using UnityEngine;
using UnityEngine.UI;

public class HelpPopupScrollIndicator : MonoBehaviour
{
	[SerializeField]
	private FadedRadioButton itemPrefab;
	[SerializeField]
	private ScrollRect scrollRect;
	
	private List<FadedRadioButton> items;
	
	private void Start()
	{
		items = new List<FadedRadioButton>();
		scrollRect.onValueChanged.AddListener(OnScrolValueChanged);
		SpawnRadioButtons();
	}

	private void SpawnRadioButtons()
	{
		// Each button is initialised with the child at the same index, so the buttons follow the
		// content order.
		for (int itemIdx = 0; itemIdx < scrollRect.content.Childs().Count; itemIdx++)
		{
			var item = Instantiate(itemPrefab, transform);
			item.Init(scrollRect, scrollRect.content.Childs()[itemIdx].GetComponent<RectTransform>());
			items.Add(item);
		}
	}
	
	private void OnScrolValueChanged(Vector2 value)
	{
		items.ForEach(i => i.UpdateFadeValue());
	}
}
