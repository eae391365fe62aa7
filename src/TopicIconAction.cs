/*
 * Adds hover and click behaviour to a TopicIcon, reading and writing its DomainItem and
 * PriorityIndex. Hover enlarges an active icon and raises OnHoverIssue with its index; leaving
 * restores the scale and sends -1. Clicking the "disable" child turns the icon on or off and
 * reports the new state to Controller. Other clicks on an active icon raise OnClickIssue.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TopicIconAction : MonoBehaviour , IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {

    public DomainConfig DomainItem 
    { 
        get
        {
            return GetComponent<TopicIcon>().DomainItem;
        }
        set
        {
            GetComponent<TopicIcon>().DomainItem = value;
        }
    }

    public int PriorityIndex
    {
        get
        {
            return GetComponent<TopicIcon>().PriorityIndex;
        }
        set
        {
            GetComponent<TopicIcon>().PriorityIndex = value;
        }
    }

    public string priorityName;
    public bool noHover { get; set; }

    public delegate void TopicIconHoverEventHandler(DomainConfig domainItem, int priorityIndex);
    public static event TopicIconHoverEventHandler OnHoverIssue;

	public delegate void TopicIconActionEventHandler(TopicIconAction topicIconAction, PointerEventData eventData);
	public static event TopicIconActionEventHandler OnClickIssue;

	Vector2 storedScale;
    
    /// <summary>
    /// Starts false, so hover and click do nothing until SetActive(true) is called.
    /// </summary>
    bool active;

	void Start()
	{
		// The scale is captured at Start so every shrink returns the icon to its original size.
		storedScale = transform.localScale;
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
		if (active & !noHover)
		{
	    	transform.localScale = Vector2.one * 1.1f;
	        OnHoverIssue(DomainItem, PriorityIndex);
		}
    }

    public void OnPointerExit(PointerEventData eventData)
    {
       	transform.localScale = storedScale;
       	// Sent even for inactive or no-hover icons, so listeners receive -1 on every exit.
       	OnHoverIssue(DomainItem, -1);
    }

     public void OnPointerClick(PointerEventData eventData)
    {
        if(eventData.pointerPressRaycast.gameObject.name == "disable")
        {
            if (active)
            {
				transform.localScale = storedScale;
                SetActive(false);
                OnHoverIssue(DomainItem, -1);
            }
            else
            {
				transform.localScale = Vector2.one * 1.1f;
                SetActive(true);
                OnHoverIssue(DomainItem, PriorityIndex);
            }
            // The number is shown only while the icon is active.
            GetComponent<TopicIcon>().NumText.enabled = active;
            Controller.UpdatePriorityState(DomainItem.DomainName, priorityName, active);
        }
        else if (OnClickIssue != null)
        {
            if (active)
            {
				transform.localScale = storedScale;
                OnClickIssue(this, eventData);
            }
        }        
    }

    public void SetActive(bool state)
    {
        if (state)
        {
            active = true;
            // Active icons take the domain colour; inactive ones turn grey.
            gameObject.GetComponent<Image>().color = DomainItem.Colour;
        }
        else
        {
            active = false;
            gameObject.GetComponent<Image>().color = Color.grey;
        }
    }
}
