/*
 * Summarizes the domains whose pathways are completed. OnEnable places a small, selectable icon
 * for each completed saved pathway, then builds one topic icon per priority of the current domain.
 * Clicking a domain icon calls UpdateDomain, which changes the shared ScreenBase.DomainItem and
 * rebuilds the topic list. Hovering a domain or topic writes its description into TopicInfo.
 * Clicking a topic stores its index in ScreenBase.priorityIndex and switches to the steps screen.
 * Event handlers are attached in OnEnable and detached in OnDisable, where the domain icons are
 * also destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using l10n;

public class ScreenTopicSummary : ScreenBase {
    #region INSPECTOR

    public static ScreenTopicSummary Instance;
    public GameObject DomainIconPrefab;
    public GameObject TopicIconPrefab;
    public GameObject InputTextPrefab;

    public GameObject DomainChoices;
    public GameObject DomainTopics;
    public DomainTextIcon DomainIcon;
    public Text TopicInfo;

    public Sprite IssueSprite;
    public Sprite DisableSprite;

    #endregion

    #region VARIABLES
    /// <summary>
    /// Domain icons created in OnEnable. Topic icons are not kept here, because UpdateTopicList
    /// clears them from DomainTopics directly.
    /// </summary>
    private List<GameObject> domainIcons;

    #endregion

    #region OVERRIDES

    protected override void Awake () {
        base.Awake ();
        Instance = this;
        ShowPlayerPicture (true);

        BackBttn.onClick.AddListener (delegate {
            SwitchViews (Controller.Instance.ScreenDomainSummary);
        });
        NextBttn.onClick.AddListener (delegate {
            SwitchViews (Controller.Instance.ScreenRoadmap);
        });
    }

    protected override void OnEnable () {
        base.OnEnable ();

        domainIcons = new List<GameObject> ();
        for (int i = 0; i < Controller.PlayerData.SavedPathways.Count; i++) {
            Pathway localPathway = Controller.PlayerData.SavedPathways [i];
            if (localPathway.Completed) {
                DomainConfig dc = DomainConfigGroup.DomainList [localPathway.PathwayIndex];
                GameObject domainIcon = Instantiate (DomainIconPrefab, DomainChoices.transform);
                // Icons sit at half size and grow to 0.6 when highlighted through hilightScale.
                domainIcon.transform.localScale = Vector2.one * 0.5f;
                domainIcon.AddComponent<LayoutElement> ();
                domainIcons.Add (domainIcon);
                DomainIconAction dia = domainIcon.AddComponent<DomainIconAction> ();
                dia.DomainItem = dc;
                dia.hilightScale = Vector2.one * 0.6f;
                // Marks the icon of the domain that the previous screen stored in
                // ScreenBase.DomainItem.
                if (DomainItem == dia.DomainItem) {
                    dia.selected = true;
                }
            }
        }
        TopicInfo.text = string.Empty;
        UpdateTopicList ();

        DomainTextIcon.OnHoverDomain += HoverDomain;
        DomainIconAction.OnClickDomain += UpdateDomain;

        TopicIconAction.OnHoverIssue += HoverIssue;
        TopicIconAction.OnClickIssue += ClickIssue;

    }

    /// <summary>
    /// Public because SelectDomain and ScreenTopics call it right after switching to this screen,
    /// so the list shows the domain they chose.
    /// </summary>
    public void UpdateDomain (DomainConfig domainItem) {
        ScreenBase.DomainItem = domainItem;
        UpdateTopicList ();
    }

    private void UpdateTopicList () {
        DomainIcon.DomainItem = ScreenBase.DomainItem;
        // The pathway is matched by name: a saved PathwayName must equal the domain's DomainName.
        ScreenBase.pathway = Controller.PlayerData.SavedPathways.Find (x => x.PathwayName == ScreenBase.DomainItem.DomainName);
        // Destroy in Unity takes effect at the end of the frame, so the old icons are only queued
        // here and the new ones are added alongside them.
        foreach (Transform t in DomainTopics.transform) {
            Destroy (t.gameObject);
        }
        for (int i = 0; i < ScreenBase.pathway.Priorities.Count; i++) {
            var newEntry = Instantiate (TopicIconPrefab, DomainTopics.transform);
            var ti = newEntry.GetComponent<TopicIcon> ();
            ti.PriorityIndex = i;
            ti.DomainItem = ScreenBase.DomainItem;
            ti.DisableIcon.enabled = true;
            // Shows the step count, and only for active priorities.
            ti.NumText.text = ScreenBase.pathway.Priorities [i].Steps.Count.ToString ();
            ti.NumText.enabled = ScreenBase.pathway.Priorities [i].Active;

            TopicIconAction p = newEntry.AddComponent<TopicIconAction> ();
            p.priorityName = ScreenBase.pathway.Priorities [i].PriorityName;
            p.SetActive (ScreenBase.pathway.Priorities [i].Active);
        }
        // Next is enabled when any saved pathway, not only the current one, has at least one
        // active priority.
        NextBttn.interactable = Controller.PlayerData.SavedPathways.Exists (x => x.Priorities.Exists (y => y.Active));
    }

    #region EVENT HANDLERS
    private void HoverDomain (bool hovering) {
        TopicInfo.text = hovering ? ScreenBase.DomainItem.LocalDomainDesc : string.Empty;
    }

    private void HoverIssue (DomainConfig domainItem, int priorityIndex) {
        string txt = string.Empty;
        // An index of -1 clears the text. An empty description key also leaves the text blank
        // instead of being translated.
        if (priorityIndex > -1) {
            var domainDesc = ScreenBase.pathway.Priorities [priorityIndex].PriorityDescription;
            if (domainDesc != string.Empty)
                txt = Translator.GetTranslatedString (domainDesc);
        }
        TopicInfo.text = txt;
    }
    private void ClickIssue (TopicIconAction tia, UnityEngine.EventSystems.PointerEventData eventData) {
        // ScreenSteps reads this shared index in its OnEnable, so the index must be stored before
        // the switch.
        ScreenBase.priorityIndex = tia.PriorityIndex;
        SwitchViews (Controller.Instance.ScreenSteps);
    }

    #endregion

    protected override void OnDisable () {
        base.OnDisable ();
        foreach (GameObject go in domainIcons) {
            Destroy (go);
        }
        domainIcons.Clear ();
        DomainTextIcon.OnHoverDomain -= HoverDomain;
        DomainIconAction.OnClickDomain -= UpdateDomain;

        TopicIconAction.OnHoverIssue -= HoverIssue;
        TopicIconAction.OnClickIssue -= ClickIssue;
    }

    /// <summary>
    /// Names the new priority from the domain's L10nName and the icon index, for example "x_3". It
    /// puts an input field on the icon and waits one frame at a time until that field leaves the
    /// hierarchy. It then builds an active priority from the field's final text, inserts it before
    /// the last priority (at Count - 1), saves the player data and rebuilds the list.
    /// </summary>
    IEnumerator AddIssue (TopicIconAction tia) {
        tia.priorityName = string.Format ("{0}_{1}", tia.DomainItem.L10nName, tia.PriorityIndex);
        GameObject inputTextField = Instantiate (InputTextPrefab, tia.transform, false);
        Text text = inputTextField.GetComponentInChildren<Text> ();
        text.text = Translator.GetTranslatedString ("topic_additional");
        while (inputTextField.activeInHierarchy) {
            yield return null;
        }

        Priority p = new Priority (tia.PriorityIndex, tia.priorityName, text.text);
        p.Active = true;
        ScreenBase.pathway.Priorities.Insert(ScreenBase.pathway.Priorities.Count -1, p);
        Controller.SavePlayerData ();

        UpdateTopicList ();
    }

    #endregion
    #region EVENT HANDLERS

    /// <summary>
    /// The info panel needs at least four Text children.
    /// </summary>
    public void ShowHelp () {
        PanelShow ();
        Text[] t = InfoPanel.GetComponentsInChildren<Text> ();
        t [0].text = Translator.GetTranslatedString ("txt_topic_0");
        t [1].text = Translator.GetTranslatedString ("txt_topic_1");
        t [2].text = Translator.GetTranslatedString ("txt_topic_2");
        t [3].text = Translator.GetTranslatedString ("txt_topic_3");
    }
    #endregion
}
