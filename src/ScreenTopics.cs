/*
 * Leads the player through sorting the topics of the current domain one at a time. OnEnable shows
 * a large domain icon with instruction text and hides the File and Trash targets. A click on
 * GeneralClick runs MoveIcon, which slides the icon to the corner and calls NextIssue. NextIssue
 * shows a draggable topic icon and builds a matching Priority. Dropping or clicking onto File or
 * Trash sets that priority active or inactive, records it through Controller.AddPriority, and runs
 * Disappear, which animates the icon away and calls NextIssue again. Once the pathway holds a
 * "topic_additional" priority, the domain is marked complete and the topic summary opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using l10n;
using UnityEngine.EventSystems;

public class ScreenTopics : ScreenBase {
    #region INSPECTOR
    public static ScreenTopics Instance;
    public GameObject DomainTextIconPrefab;
    public GameObject TopicIconPrefab;
    public GameObject Draggable;
    public DropTarget File;
    public DropTarget Trash;
    public Text DomainDescription;
    public Button GeneralClick;
    #endregion

    /// <summary>
    /// The local position where the domain icon comes to rest after MoveIcon.
    /// </summary>
    private Vector2 endPosition = new Vector2 (-530f, 60f);

    /// <summary>
    /// Built by NextIssue and recorded by SetPriorityState, so each topic creates exactly one
    /// Priority object.
    /// </summary>
    private Priority priority;
    private GameObject textIcon;
    private GameObject topicIcon;
    /// <summary>
    /// The icon being animated away by Disappear.
    /// </summary>
    private GameObject topic;

    #region OVERRIDES
    protected override void Awake () {
        base.Awake ();
        Instance = this;
        ShowPlayerPicture (true);

        GeneralClick.onClick.AddListener (delegate {
            StartCoroutine (MoveIcon ());
        });
    }

    protected override void OnEnable () {
        base.OnEnable ();

        textIcon = Instantiate (DomainTextIconPrefab, transform);
        textIcon.transform.localScale = Vector2.one * 2f;
        textIcon.transform.SetAsFirstSibling();
        textIcon.GetComponent<DomainTextIcon>().DomainItem = ScreenBase.DomainItem;
        DomainDescription.text = Translator.GetTranslatedString (ScreenBase.DomainItem.L10nName + "_instruction");
        DomainDescription.alignment = TextAnchor.MiddleCenter;
        DomainDescription.gameObject.SetActive (true);

        // The targets stay hidden until the intro animation finishes, so nothing can be sorted
        // before the first topic is shown.
        File.transform.parent.gameObject.SetActive (false);
        Trash.transform.parent.gameObject.SetActive (false);

        GeneralClick.gameObject.SetActive (true);

        // The pathway is shared through ScreenBase, so NextIssue and the later screens read the
        // same one.
        ScreenBase.pathway = Controller.GetOrInitPathway(ScreenBase.DomainItem.DomainName);

        DomainTextIcon.OnHoverDomain += HoverDomain;
        DropTarget.OnDropTarget += SetPriorityState;
        ClickTarget.OnClickTarget += SetPriorityState;
    }

    /// <summary>
    /// While hovering, shows the domain description. On exit it restores the current topic's text.
    /// An index past TopicNames falls back to the additional topic, for example index 3 with three
    /// names gives "topic_additional_desc".
    /// </summary>
    private void HoverDomain (bool hovering) {
        var txt = ScreenBase.priorityIndex < ScreenBase.DomainItem.TopicNames.Count ?
            ScreenBase.DomainItem.TopicNames[ScreenBase.priorityIndex] + "_desc" : "topic_additional_desc";

        DomainDescription.text = hovering ? ScreenBase.DomainItem.LocalDomainDesc : Translator.GetTranslatedString(txt);
    }

    /// <summary>
    /// Removes the domain icon and any topic icon still waiting in Draggable, so the next enable
    /// starts empty.
    /// </summary>
    protected override void OnDisable () {
        base.OnDisable ();
        Destroy (textIcon);
        if (Draggable.transform.childCount > 0) {
            Destroy (Draggable.transform.GetChild (0).gameObject);
        }
        DomainTextIcon.OnHoverDomain -= HoverDomain;
        DropTarget.OnDropTarget -= SetPriorityState;
        ClickTarget.OnClickTarget -= SetPriorityState;
    }

    /// <summary>
    /// i grows by three times the frame time, so the move takes about a third of a second. Lerp
    /// clamps i at 1, so the last frame lands exactly on endPosition at normal scale.
    /// </summary>
    IEnumerator MoveIcon () {
        GeneralClick.gameObject.SetActive (false);
        DomainDescription.gameObject.SetActive (false);

        for (float i = 0f; i < 1; ) {
            i += Time.deltaTime * 3;
            textIcon.transform.localPosition = Vector2.Lerp (Vector2.zero, endPosition, i);
            textIcon.transform.localScale = Vector2.Lerp (Vector2.one * 2f, Vector2.one, i);
            yield return null;
        }
        File.transform.parent.gameObject.SetActive (true);
        Trash.transform.parent.gameObject.SetActive (true);
        NextIssue ();
    }

    /// <summary>
    /// Priority names come from the domain's TopicNames in order. After them comes a single
    /// "topic_additional" priority, and once that exists the domain is finished.
    /// </summary>
    public void NextIssue () {
        if (ScreenBase.pathway.Priorities.Exists (x => x.PriorityName == "topic_additional")) {
            // The summary's UpdateDomain runs after the switch and rebuilds its topic list for
            // this domain.
            Controller.SetPathwayComplete (ScreenBase.DomainItem.DomainName);

            SwitchViews (Controller.Instance.ScreenTopicSummary);
            ScreenTopicSummary.Instance.UpdateDomain (ScreenBase.DomainItem);

        } else {
            // The next topic's index is the number of priorities already in the pathway. For
            // example, four TopicNames and four priorities give index 4, so "topic_additional" is
            // offered.
            ScreenBase.priorityIndex = ScreenBase.pathway.Priorities.Count;
            topicIcon = Instantiate (TopicIconPrefab, Draggable.transform);
            topicIcon.transform.localScale = Vector2.one * 2f;
            topicIcon.transform.localPosition = new Vector2 (0, 150f);
            topicIcon.AddComponent<DragTopic> ();
            TopicIcon ti = topicIcon.GetComponent<TopicIcon> ();
            ti.PriorityIndex = ScreenBase.priorityIndex;
            ti.DomainItem = ScreenBase.DomainItem;

            string pName = ScreenBase.priorityIndex < ScreenBase.DomainItem.TopicNames.Count ? ScreenBase.DomainItem.TopicNames[ScreenBase.priorityIndex] : "topic_additional";
            var pDesc = ScreenBase.priorityIndex < ScreenBase.DomainItem.TopicNames.Count ?
                ScreenBase.DomainItem.TopicNames[ScreenBase.priorityIndex] + "_desc" : "topic_additional_desc";
            priority = new Priority (ScreenBase.priorityIndex, pName, pDesc);

            DomainDescription.text = Translator.GetTranslatedString (pDesc);
            DomainDescription.alignment = TextAnchor.UpperCenter;
            DomainDescription.gameObject.SetActive (true);
        }
    }

    /// <summary>
    /// Handles both drop and click events. While an earlier icon is still animating, topic refers
    /// to a living object and the call is ignored. After Destroy, Unity's overloaded null check
    /// treats topic as null again.
    /// </summary>
    void SetPriorityState (PointerEventData eventData, GameObject target) {
        if (topic != null) {
            return;
        }

        if (target == File.gameObject) {
            priority.Active = true;
        } else if (target == Trash.gameObject) {
            priority.Active = false;
        }

        Controller.AddPriority (ScreenBase.DomainItem.DomainName, priority);
        StartCoroutine (Disappear (eventData));
    }

    /// <summary>
    /// A click has no pointerDrag, so the icon is taken from the first child of Draggable. A drag
    /// supplies the dragged object itself.
    /// </summary>
    IEnumerator Disappear (PointerEventData eventData) {
        if (eventData.pointerDrag == null) {
            topic = Draggable.transform.GetChild (0).gameObject;
        } else {
            topic = eventData.pointerDrag;
        }
        DomainDescription.gameObject.SetActive (false);

        Vector3 initialPosition = topic.transform.position;
        Vector2 targetPosition = eventData.position;

        // Reparenting to the screen takes the icon out of Draggable, so OnDisable and the next
        // NextIssue do not see it there.
        topic.transform.SetParent (transform, false);

        // Moves toward the pointer position and shrinks from 1.5 to zero over about half a second,
        // then destroys the icon and moves on.
        for (float i = 0f; i < 1; ) {
            i += Time.deltaTime * 2;
            topic.transform.position = Vector2.Lerp (initialPosition, targetPosition, i);
            topic.transform.localScale = Vector2.Lerp (Vector2.one * 1.5f, Vector2.zero, i);
            yield return null;
        }
        Destroy (topic);
        NextIssue ();
    }

    #endregion
    #region EVENT HANDLERS

    /// <summary>
    /// The info panel needs at least three Text children.
    /// </summary>
    public void ShowHelp () {
        PanelShow ();
        Text[] t = InfoPanel.GetComponentsInChildren<Text> ();
        t [0].text = Translator.GetTranslatedString ("txt_topic_parsing_init");
        t [1].text = Translator.GetTranslatedString ("txt_topic_parsing_ok");
        t [2].text = Translator.GetTranslatedString ("txt_topic_parsing_add");
    }
    #endregion

    protected override void Start () {
        base.Start ();

    }

    protected override void Update () {
        base.Update ();
    }

    protected override void OnDestroy () {
        base.OnDestroy ();
    }
}
