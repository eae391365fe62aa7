/*
 * Setting DomainItem renames the object and applies the domain's colour and sprite to its child
 * graphics.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Domain icon - Manages a single domain icon button
/// </summary>
public class DomainIcon : MonoBehaviour {
	private DomainConfig _domainItem;
		
	public DomainConfig DomainItem {
		get {
			return _domainItem;
		}
		set {
			_domainItem = value;
			gameObject.name = "DI_icon_" + _domainItem.L10nName;
			// Takes the second UICircle found on this object and its children, so at least two
			// must exist.
			UICircle innerCircle = GetComponentsInChildren<UICircle>()[1];
			innerCircle.color = _domainItem.Colour;
			Image img = GetComponentInChildren<Image>();
			img.sprite = _domainItem.Sprite;
		}
	}
}
