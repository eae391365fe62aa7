/*
 * Forwards a pointer click on this object to the static OnClickTarget event, passing the click
 * data and the clicked GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickTarget : MonoBehaviour, IPointerClickHandler {

	public delegate void ClickTargetEventHandler(PointerEventData eventData, GameObject target);
	public static event ClickTargetEventHandler OnClickTarget;

	public void OnPointerClick(PointerEventData eventData) {
		OnClickTarget(eventData, gameObject);
	}

}
