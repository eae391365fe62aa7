/*
 * Lets a topic item be dragged and dropped. Starting a drag moves it under ScreenBase.activeView
 * so it draws on top and stops it blocking raycasts; ending the drag leaves it on a "Trash" or
 * "File" target, or otherwise sends it back to its former parent and position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragTopic : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler {
	private GameObject dragIcon;
	private Vector3 storedLoc;
	private Transform storedParent;
	public Vector2 storedScale = Vector2.one;

	// Use this for initialization
	void Start() {		
		storedScale = transform.localScale;
	}

	public void OnBeginDrag(PointerEventData eventData) {
		dragIcon = gameObject;
		storedLoc = transform.position;
		storedParent = transform.parent;

		transform.SetParent(ScreenBase.activeView.transform, false);
		transform.SetAsLastSibling();	
	
		// Without this the item itself would be the raycast hit under the pointer, and no drop
		// target could be found.
		GetComponent<CanvasGroup>().blocksRaycasts = false;

		SetDraggedPosition(eventData);
	}

	private void SetDraggedPosition(PointerEventData eventData) {		
		dragIcon.transform.position = eventData.position;
	}

	public void OnDrag(PointerEventData eventData) {		
		SetDraggedPosition(eventData);		
	}

	public void OnEndDrag(PointerEventData eventData) {
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		GameObject dropTarget = eventData.pointerCurrentRaycast.gameObject;
		// A drop over nothing gives an empty name and falls to the reset branch.
		switch (dropTarget != null ? dropTarget.name : string.Empty) {
			// NOP for backets - they destroy this item themselves 
			case "Trash" :
			case "File": break;
			// Reset if nothing found
			default:
				transform.SetParent(storedParent, false);
				transform.position = storedLoc;
				break;
		}
	}

	public void OnPointerEnter(PointerEventData eventData) {
		transform.localScale = storedScale * 1.2f;
	}

	public void OnPointerExit(PointerEventData eventData) {
		transform.localScale = storedScale;
	}
}
