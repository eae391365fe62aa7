/*
 * Raises the static OnDropTarget event with the drop data and this object when something is
 * dropped here, if anyone subscribes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropTarget : MonoBehaviour, IDropHandler {


	public delegate void DropTargetEventHandler(PointerEventData eventData, GameObject target);
	public static event DropTargetEventHandler OnDropTarget;

	public void OnDrop(PointerEventData eventData) {
		if (OnDropTarget != null) {
			OnDropTarget(eventData, gameObject);
		}
	}
}
