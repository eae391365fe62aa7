/*
 * Shows a domain as a coloured circle with its translated name, and raises the static
 * OnHoverDomain event with true when the pointer enters and false when it leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Domain text icon - Manages a single domain text button
/// </summary>
public class DomainTextIcon : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	private DomainConfig _domainItem;

	public delegate void DomainIconHoverEventHandler(bool hovering);
	public static event DomainIconHoverEventHandler OnHoverDomain;

	public DomainConfig DomainItem {
		get {
			return _domainItem;
		}
		set {
			_domainItem = value;
			gameObject.name = "DTI_domain_" + _domainItem.L10nName;
			UICircle innerCircle = GetComponent<UICircle>();
			innerCircle.color = _domainItem.Colour;
			Text txt = GetComponentInChildren<Text>();
			txt.color = DomainItem.TextColour;
			// The text is translated once, when the item is assigned, so a later language change
			// needs the item reassigned.
			txt.text = DomainItem.LocalDomainName;
		}
	}

	public void OnPointerEnter(PointerEventData eventData) {
		if (OnHoverDomain != null) OnHoverDomain(true);
	}

	//Detect when Cursor leaves the GameObject
	public void OnPointerExit(PointerEventData eventData) {
		if (OnHoverDomain != null) OnHoverDomain(false);
	}


}
