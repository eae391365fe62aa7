/*
 * Runs the intro as a numbered sequence stored in the player's IntroProgress: each Next press or
 * phase-circle click shows the next block of circles and descriptions, and the value is
 * incremented afterwards. Awake colours the five phase circles and their labels from the phase
 * config and wires each circle to jump to its own step. OnEnable resets the visuals to the first
 * block, and Update keeps Next hidden until the player picture setup is complete. At step 8 the
 * progress is saved and the domain summary opens; later advances go straight there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using l10n;
using UnityEngine.Events;
using UnityEngine.UI.Extensions;

public class ScreenIntro : ScreenBase
{
	public static ScreenIntro Instance;

	public UICircle Intro1;
	public UICircle Intro2;
	public UICircle Intro3;
	public UICircle Phase0;
	public UICircle Phase0Desc;
	public UICircle Phase1;
	public UICircle Phase1Desc;
	public UICircle Phase2;
	public UICircle Phase2Desc;
	public UICircle Phase3;
	public UICircle Phase3Desc;
	public UICircle Phase4;
	public UICircle Phase4Desc;

	public PlayerPicture PlayerPicture;

	protected override void Awake()
	{
		base.Awake();

		Instance = this;

		NextBttn.onClick.AddListener(()=>{AdvanceIntro();});
		Phase0.color = PhaseConfigGroup.Item(PhaseEnum.phase_0).Colour;
		Phase1.color = PhaseConfigGroup.Item(PhaseEnum.phase_1).Colour;
		Phase2.color = PhaseConfigGroup.Item(PhaseEnum.phase_2).Colour;
		Phase3.color = PhaseConfigGroup.Item(PhaseEnum.phase_3).Colour;
		Phase4.color = PhaseConfigGroup.Item(PhaseEnum.phase_4).Colour;

		Phase0.GetComponentInChildren<Text>().color = PhaseConfigGroup.Item(PhaseEnum.phase_0).TextColour;
		Phase1.GetComponentInChildren<Text>().color = PhaseConfigGroup.Item(PhaseEnum.phase_1).TextColour;
		Phase2.GetComponentInChildren<Text>().color = PhaseConfigGroup.Item(PhaseEnum.phase_2).TextColour;
		Phase3.GetComponentInChildren<Text>().color = PhaseConfigGroup.Item(PhaseEnum.phase_3).TextColour;
		Phase4.GetComponentInChildren<Text>().color = PhaseConfigGroup.Item(PhaseEnum.phase_4).TextColour;

		// Each circle replays its own reveal step: Phase0 maps to step 2 and Phase4 to step 6, so
		// clicking Phase2 re-shows its description and the sequence resumes from step 5.
		Phase0.gameObject.GetComponent<Button>().onClick.AddListener(()=>{GotoIntro(2);});
		Phase1.gameObject.GetComponent<Button>().onClick.AddListener(()=>{GotoIntro(3);});
		Phase2.gameObject.GetComponent<Button>().onClick.AddListener(()=>{GotoIntro(4);});
		Phase3.gameObject.GetComponent<Button>().onClick.AddListener(()=>{GotoIntro(5);});
		Phase4.gameObject.GetComponent<Button>().onClick.AddListener(()=>{GotoIntro(6);});
	}

	protected override void Start(){base.Start();}

	protected override void OnEnable()
	{
		base.OnEnable();

		// Only the visuals are reset; IntroProgress keeps its stored value, so the next advance
		// continues from there.
		NextBttn.gameObject.SetActive(false);
		Intro1.gameObject.SetActive(true);
		Intro2.gameObject.SetActive(false);
		Intro3.gameObject.SetActive(false);
		Phase0.gameObject.SetActive(false);
		Phase0Desc.gameObject.SetActive(false);
		Phase1.gameObject.SetActive(false);
		Phase1Desc.gameObject.SetActive(false);
		Phase2.gameObject.SetActive(false);
		Phase2Desc.gameObject.SetActive(false);
		Phase3.gameObject.SetActive(false);
		Phase3Desc.gameObject.SetActive(false);
		Phase4.gameObject.SetActive(false);
		Phase4Desc.gameObject.SetActive(false);
	}

	protected override void Update()
	{
		base.Update();

		// This runs every frame, overriding the hide in OnEnable once the picture setup completes.
		NextBttn.gameObject.SetActive(global::PlayerPicture.SetupComplete);
	}

	private void GotoIntro(int i)
	{
		Controller.PlayerData.IntroProgress = i;
		AdvanceIntro();
	}

	private void AdvanceIntro()
	{
		// Values of 9 or more mean the intro is done, so the else branch goes straight to the
		// domain summary.
		if (Controller.PlayerData.IntroProgress < 9)
		{
			// Descriptions are cleared first so only the current phase's description shows; phase
			// circles stay on once revealed.
			Phase0Desc.gameObject.SetActive(false);
			Phase1Desc.gameObject.SetActive(false);
			Phase2Desc.gameObject.SetActive(false);
			Phase3Desc.gameObject.SetActive(false);
			Phase4Desc.gameObject.SetActive(false);
			
			switch(Controller.PlayerData.IntroProgress)
			{
			case 0:
			{
				Intro1.gameObject.SetActive(false);
				Intro2.gameObject.SetActive(true);
				break;
			}
			case 1:
			{
				Intro3.gameObject.SetActive(true);
				break;
			}
			case 2:
			{
				Intro2.gameObject.SetActive(false);
				Intro3.gameObject.SetActive(false);

				Phase0.gameObject.SetActive(true);
				Phase0Desc.gameObject.SetActive(true);
				break;
			}
			case 3:
			{
				Phase1.gameObject.SetActive(true);
				Phase1Desc.gameObject.SetActive(true);
				break;
			}
			case 4:
			{
				Phase2.gameObject.SetActive(true);
				Phase2Desc.gameObject.SetActive(true);
				break;
			}
			case 5:
			{
				Phase3.gameObject.SetActive(true);
				Phase3Desc.gameObject.SetActive(true);
				break;
			}
			case 6:
			{
				Phase4.gameObject.SetActive(true);
				Phase4Desc.gameObject.SetActive(true);
				break;
			}
			case 7:
			{
				Phase4Desc.gameObject.SetActive(false);
				break;
			}
			case 8:
			{
				// Set to 9 before saving so the saved progress marks the intro as done; the
				// increment below then leaves 10 in memory.
				Controller.PlayerData.IntroProgress = 9;
				Controller.SavePlayerData();
				
				SwitchViews(Controller.Instance.ScreenDomainSummary);
				break;
			}
			}
			
			Controller.PlayerData.IntroProgress++;
		}
		else{SwitchViews(Controller.Instance.ScreenDomainSummary);}
	}
}
