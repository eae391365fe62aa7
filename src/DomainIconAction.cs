/*
 * Shrinks a domain icon to the highlight scale on hover and restores it on exit. A click raises
 * the static OnClickDomain event, which every enabled icon handles, so the previously selected
 * icon resets and deselects while the clicked one becomes selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Domain icon hover - Hover behaviour over domain icon button
/// </summary>
public class DomainIconAction : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {

	public delegate void DomainIconActionEventHandler(DomainConfig domainItem);
	public static event DomainIconActionEventHandler OnClickDomain;

	public DomainConfig DomainItem {
		get {
			return GetComponent<DomainIcon>().DomainItem;
		}
		set {
			GetComponent<DomainIcon>().DomainItem = value;
		}
	}

	public Vector2 hilightScale;
	private Vector2 storedScale;

	public bool selected { get; set; }

	void Awake() {
		// Awake overrides any inspector value of hilightScale with 0.75 on both axes.
		hilightScale = Vector2.one * 0.75f;
	}

	// Use this for initialization
	void Start() {
		storedScale = transform.localScale;
	}

	void OnEnable() {
		OnClickDomain += OtherClicked;
	}

	void OnDisable() {
		OnClickDomain -= OtherClicked;
	}

	void OtherClicked(DomainConfig d) {
		// The clicked icon also receives its own event and ignores it because its item equals the
		// one passed.
		if (selected && !DomainItem.Equals(d)) {
			transform.localScale = storedScale;
			selected = false;
		}
	}

	public void OnPointerEnter(PointerEventData eventData) {
		if (selected) return;
		transform.localScale = hilightScale;
	}

	public void OnPointerExit(PointerEventData eventData) {
		transform.localScale = storedScale;
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (OnClickDomain != null) {
			transform.localScale = storedScale;
			OnClickDomain(DomainItem);
		}
		selected = true;
	}
}
