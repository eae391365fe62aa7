/*
 * Lets this item be dragged over the active view and always returns it to its former parent and
 * position when the drag ends. Raycast blocking is off during the drag so targets beneath can
 * receive the drop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragTrash : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {
	private GameObject dragIcon;
	private Vector3 storedLoc;
	private Transform storedParent;
	public PathwayEnum DomainName;
	public int PhaseIndex;

	public void OnBeginDrag(PointerEventData eventData) {
		dragIcon = gameObject;
		storedLoc = transform.position;
		storedParent = transform.parent;

		transform.SetParent(ScreenBase.activeView.transform, false);
		transform.SetAsLastSibling();
	
		GetComponent<CanvasGroup>().blocksRaycasts = false;

		SetDraggedPosition(eventData);
	}

	private void SetDraggedPosition(PointerEventData eventData) {		
		dragIcon.transform.position = eventData.position;
	}

	public void OnDrag(PointerEventData eventData) {		
		if (dragIcon != null) SetDraggedPosition(eventData);	
	}

	public void OnEndDrag(PointerEventData eventData) {
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		transform.SetParent(storedParent, false);
		transform.position = storedLoc;
	}

	public void OnPointerEnter(PointerEventData eventData) {		
		// dragIcon stays null only until the first drag starts and is never cleared, so the hover
		// enlargement to 0.35 happens only before that first drag; leaving always sets 0.3.
		if (dragIcon == null) transform.localScale = Vector2.one * 0.35f;
	}

	public void OnPointerExit(PointerEventData eventData) {		
		transform.localScale = Vector3.one * 0.3f;
	}

}
