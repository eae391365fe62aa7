/*
 * Lays out one tappable text icon per configured domain at a fixed slot, each holding a hidden
 * domain icon that is switched on when that domain's pathway is completed. Next appears only once
 * some domain is completed; Back and Next lead to the intro and roadmap screens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using l10n;
using UnityEngine.Events;


public class ScreenDomainSummary : ScreenBase
{
	public static ScreenDomainSummary Instance;

	public GameObject DomainTextIconPrefab;
	public GameObject DomainIconPrefab;

	public GameObject DomainRoot;

	private List<GameObject> DTIs = new List<GameObject>();

	protected override void Awake()
	{
		base.Awake();

		Instance    = this;

		// Passing false skips the navigation rewiring, so the picture keeps the cloned intro
		// layout.
		ShowPlayerPicture(false);

        DomainRoot.transform.SetParent(transform, false);

		// Twelve slots in three rows, indexed by DomainIndex, so each domain index must lie in 0
		// to 11.
		Vector2[] positions = new Vector2[]{
			new Vector2(-350, 240),
			new Vector2(-150, 240),
			new Vector2(150, 240),
			new Vector2(350, 240),

			new Vector2(-450, 20),
			new Vector2(-250, 20),
			new Vector2(250, 20),
			new Vector2(450, 20),

			new Vector2(-400, -200),
			new Vector2(-200, -200),
			new Vector2(200, -200),
			new Vector2(400, -200)
		};
				
		foreach(DomainConfig config in DomainConfigGroup.DomainList)
		{
			GameObject dti = Instantiate(DomainTextIconPrefab,  DomainRoot.transform, false);
			
			dti.transform.localPosition = positions[config.DomainIndex];
			
			dti.GetComponent<DomainTextIcon>().DomainItem = config;
			
			DTIs.Add(dti);

            GameObject dip = Instantiate(DomainIconPrefab, dti.transform);
			dip.transform.localScale = Vector2.one * 1.15f;
			
			dip.GetComponent<DomainIcon>().DomainItem = config;
			dip.SetActive(false);
				
			// SelectDomain keeps the icon so OnEnable can find and reveal it.
			dti.AddComponent<SelectDomain>().Icon = dip;
		}

		BackBttn.onClick.AddListener(()=>{SwitchViews(Controller.Instance.ScreenIntro);});
		NextBttn.onClick.AddListener(()=>{SwitchViews(Controller.Instance.ScreenRoadmap);});
		InfoPanel.SetActive(false);
	}

	protected override void Start(){base.Start();}

	protected override void OnEnable()
	{
		base.OnEnable();

		foreach (GameObject slct in DTIs)
		{
			PathwayEnum domainType = slct.GetComponent<DomainTextIcon>().DomainItem.DomainName;
			
			Pathway ppath = Controller.GetPathway(domainType);
			if (ppath != null)
			{
				if (ppath.Completed)
				{
					slct.GetComponent<SelectDomain>().Icon.SetActive(true);
				}
			}
		}

		List<SelectDomain> selects = new List<SelectDomain>();
		GetComponentsInChildren<SelectDomain>(selects);

		// Find returns null when no icon is active, which reads as false, so Next stays hidden
		// until at least one domain is completed.
		if (!selects.Find(x=>x.Icon.activeSelf))
		{
			NextBttn.gameObject.SetActive(false);
		}
		else
		{
			NextBttn.gameObject.SetActive(true);
		}
	}

	public void ShowHelp()
	{
		PanelShow();

		// Populate text
		Text text = InfoPanel.GetComponentInChildren<Text>();
		// The help text is chosen by whether any pathway is saved: two saved pathways give the key
		// txt_help_start_1, none gives txt_help_start_0.
		int saved = Controller.PlayerData.SavedPathways.Count>0 ? 1 : 0;
		text.text = Translator.GetTranslatedString("txt_help_start_" + saved);
	}

	protected override void OnDisable()
	{
		base.OnDisable ();
	}
	
	protected override void Update ()
	{
		base.Update ();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy ();
	}
}
