/*
 * Handles pointer events on a domain entry, driving a separate Icon object and opening the screen
 * suited to that domain. Hovering enlarges and shows the icon. On exit the icon stays visible only
 * when the domain's pathway is complete. A click stores the domain in ScreenBase.DomainItem, then
 * opens the topic summary for a completed pathway and the topic sorting screen otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectDomain : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
    /// <summary>
    /// Must be assigned before any pointer event, because each handler uses it directly.
    /// </summary>
    private GameObject _icon;

    public GameObject Icon {
        get { return _icon; }
        set { _icon = value; }
    }

    /// <summary>
    /// Reads and writes the DomainTextIcon on the same GameObject, so that component must be
    /// present.
    /// </summary>
    public DomainConfig DomainItem {
        get {
            return GetComponent<DomainTextIcon> ().DomainItem;
        }
        set {
            GetComponent<DomainTextIcon> ().DomainItem = value;
        }
    }

    public void OnPointerEnter (PointerEventData eventData) {
        Icon.transform.localScale = new Vector2 (1.4f, 1.4f);
        Icon.SetActive (true);
    }

    public void OnPointerExit (PointerEventData eventData) {
        Icon.transform.localScale = Vector2.one * 1.15f;
        Icon.SetActive (Controller.IsPathwayComplete(DomainItem.DomainName));
    }

    public void OnPointerClick (PointerEventData eventData) {
        Icon.transform.localScale = Vector2.one * 1.15f;

        if (Controller.IsPathwayComplete(DomainItem.DomainName)) {

            ScreenBase.DomainItem = DomainItem;
            // Switching happens first, then the summary is rebuilt for this domain through its
            // static Instance.
            ScreenBase.activeView.SwitchViews (Controller.Instance.ScreenTopicSummary);
            ScreenTopicSummary.Instance.UpdateDomain (DomainItem);
        } else {

            Icon.SetActive (false);
            ScreenBase.DomainItem = DomainItem;
            ScreenBase.activeView.SwitchViews (Controller.Instance.ScreenTopics);
        }
    }
}
