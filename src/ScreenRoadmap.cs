/*
 * Builds the roadmap from the saved pathways each time the screen is enabled: a small domain icon
 * for every completed pathway and one clickable step item per step in its priorities, listed in
 * phase order. Clicking a step stores the pathway and priority in ScreenBase's static fields and
 * opens the steps screen; clicking a domain icon opens the topic summary. OnDisable destroys
 * everything built and unsubscribes the static event handlers added in OnEnable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using l10n;
using UnityEngine.Events;


public class ScreenRoadmap : ScreenBase
{
	public static ScreenRoadmap Instance;

	public Button PDFBttn;

	public GameObject DomainIconPrefab;
	public GameObject TopicIconPrefab;
	public GameObject StepTextIconPrefab;

	public GameObject DomainChoices;
	public GameObject DomainTopics;
	public GameObject StepContentList;

	public DomainTextIcon DomainIcon;

	private List<GameObject> domainIcons;
	private List<GameObject> stepIcons;

	protected override void Awake()
	{
		base.Awake();
		
		Instance = this;

		ShowPlayerPicture();

		// previousView is read at click time, so Back returns to whichever screen led here.
		BackBttn.onClick.AddListener(()=>{SwitchViews(previousView);});
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();

		domainIcons = new List<GameObject>();
		stepIcons 	= new List<GameObject>();

		foreach(Pathway pathway in Controller.PlayerData.SavedPathways)
		{
			if (pathway.Completed)
			{
				//--------------------------------
				// Domain icons
				//--------------------------------
				GameObject di = GameObject.Instantiate(DomainIconPrefab, DomainChoices.transform);
				
				di.transform.localScale = Vector2.one * 0.5f;
				
				di.AddComponent<LayoutElement>();
				domainIcons.Add(di);
				
				DomainIconAction dia = di.AddComponent<DomainIconAction>();
				
				// PathwayIndex doubles as an index into DomainList, so it must be within that
				// list.
				dia.DomainItem = DomainConfigGroup.DomainList[pathway.PathwayIndex];
				
				dia.hilightScale = Vector2.one * 0.6f;

				//--------------------------------
				// Steps
				//--------------------------------
				foreach(Priority priority in pathway.Priorities)
				{
					foreach(Step step in priority.Steps)
					{
						//------------------
						// StepContent
						//------------------
						GameObject si = GameObject.Instantiate(StepTextIconPrefab);
						StepContent sc = si.GetComponent<StepContent>();
						sc.Step = step;
						
						//------------------
						// TopicIcons
						//------------------
						TopicIcon ti = si.GetComponentInChildren<TopicIcon>();
						ti.PriorityIndex = priority.PriorityIndex;
						ti.DomainItem = DomainConfigGroup.DomainList[pathway.PathwayIndex];
						
						//------------------
						// Button
						//------------------
						Button stepBttn = si.AddComponent<Button>();
						// Each foreach iteration has its own pathway and priority variables, so
						// every button captures its own pair; the qualified name is needed because
						// the loop variable pathway hides the static field.
						stepBttn.onClick.AddListener(()=>{ScreenBase.pathway = pathway; priorityIndex = priority.PriorityIndex; SwitchViews(Controller.Instance.ScreenSteps);});

                        stepIcons.Add(si);
					}
				}
			}
		}

		// List.Sort is not stable, so steps sharing a phase may come out in any order; parenting
		// happens after sorting so child order follows phase.
		stepIcons.Sort((x,y)=>x.GetComponent<StepContent>().Step.Phase.CompareTo(y.GetComponent<StepContent>().Step.Phase));

		foreach (GameObject icon in stepIcons)
		{
			icon.transform.SetParent(StepContentList.transform, false);
		}

        // These subscriptions must be paired with the removals in OnDisable, or each re-enable
        // would add another handler.
        DomainIconAction.OnClickDomain += GotoTopicSummary;

        TopicIconAction.OnHoverIssue += HoverIssue;
		TopicIconAction.OnClickIssue += ClickIssue;
	}

    private void GotoTopicSummary(DomainConfig domainItem)
    {
        DomainItem = domainItem;
        SwitchViews(Controller.Instance.ScreenTopicSummary);
    }

	protected override void Start(){base.Start();}
	
	protected override void Update ()
	{
		base.Update ();
	}

	private void HoverIssue(DomainConfig domainItem, int priorityIndex)
	{
	}

	private void ClickIssue(TopicIconAction tia, PointerEventData eventData)
	{
		SwitchViews(Controller.Instance.ScreenSteps);
	}

	protected override void OnDisable()
	{
		base.OnDisable ();

		foreach(GameObject di in domainIcons)
		{
			Destroy(di);
		}
		
		domainIcons.Clear();

		while (StepContentList.transform.childCount > 0) {
			
			// DestroyImmediate removes the child at once, letting childCount fall; a deferred
			// Destroy would keep the loop spinning.
			DestroyImmediate (StepContentList.transform.GetChild (0).gameObject);
		}

        DomainIconAction.OnClickDomain -= GotoTopicSummary;
        TopicIconAction.OnHoverIssue 	-= HoverIssue;
		TopicIconAction.OnClickIssue 	-= ClickIssue;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy ();
	}

	public void ShowHelp()
	{
		PanelShow();

		// Populate text
		Text[] texts = InfoPanel.GetComponentsInChildren<Text>();
		// Expects at least three Text components in the panel.
		texts[0].text = Translator.GetTranslatedString("txt_roadmap_0");
		texts[1].text = Translator.GetTranslatedString("txt_roadmap_1");
		texts[2].text = Translator.GetTranslatedString("txt_roadmap_2");
	}

	public void MakePDF()
	{
		PDFReport.Build();
	}
}
