/*
 * Shared base for the full-screen views: static state tracks the one active screen, SwitchViews
 * hides it and shows another, and PanelShow/PanelHide lock the screen's buttons around an info
 * panel. Awake tints child text and hooks the help button, whose click reaches the subclass's
 * ShowHelp. Update recomputes focus each frame and quits on Escape.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using l10n;
using UnityEngine.Events;


public abstract class ScreenBase : MonoBehaviour
{
	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so it is null between a hide and the next show.
	/// </summary>
	public static ScreenBase activeView;

	protected static ScreenBase previousView;

	public static DomainConfig DomainItem;

	public Button HelpBttn;

	public Button BackBttn;
	public Button NextBttn;

	public GameObject InfoPanel;

	protected bool ScreenHasFocus;

	private LanguageSelector langSelector;

	private ConfirmationDialog confDialog;

    protected static Pathway pathway;
    protected static int priorityIndex;

    public class HelpButtonHandler : MonoBehaviour, IPointerClickHandler
	{
		public void OnPointerClick(PointerEventData eventData)
		{
			SendMessageUpwards("ShowHelp");
		}
	}

	protected virtual void Awake()
	{
		foreach (Text t in GetComponentsInChildren<Text>())
		{
			UIConfig.Instance.SetColour(t);
		}

		if (HelpBttn != null)
		{
			HelpBttn.gameObject.AddComponent<HelpButtonHandler>();
		}
	}

	protected virtual void Start(){}

	protected virtual void OnEnable()
	{
		activeView = this;

		if (InfoPanel != null)
		{
			InfoPanel.SetActive(false);
		}
	}

	protected virtual void Update ()
	{
		// The screen has focus only while no selector or dialog spawned here is alive; a destroyed
		// Unity object compares equal to null, so closing one restores focus.
		ScreenHasFocus = langSelector == default(LanguageSelector) && confDialog == default(ConfirmationDialog);

		if (Input.GetKey(KeyCode.Escape))
		{
			Debug.Log("Input.GetKey(KeyCode.Escape)");
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("Input.GetKeyDown(KeyCode.Escape)");

			Exit ();
		}
	}

	protected virtual void OnApplicationQuit(){}

	protected virtual void OnDisable()
	{
		activeView = null;
	}

	protected virtual void OnDestroy()
	{
		if (InfoPanel != null)
		{
			InfoPanel.SetActive(false);
		}
	}

	public static void Exit()
	{
		Application.Quit();
	}

	// Messages
	public void DisplayLanguageSelector()
	{
		langSelector = GameObject.Instantiate(Controller.Instance.LanguageSelector);
		langSelector.GetComponent<RectTransform>().SetParent(gameObject.transform, false);
	}

	public ConfirmationDialog DisplayConfirmationDialog()
	{
		confDialog = GameObject.Instantiate(Controller.Instance.ConfirmationDialog);
		confDialog.GetComponent<RectTransform>().SetParent(gameObject.transform, false);
		return confDialog;
	}

	public void PanelShow()
	{
		// This runs while the panel is still inactive, and GetComponentsInChildren skips inactive
		// objects, so the panel's own buttons stay usable.
		foreach(Button b in GetComponentsInChildren<Button>())
		{
			b.interactable = false;
		}

		InfoPanel.SetActive(true);
	}

	public void PanelHide()
	{
		// Deactivating first leaves the panel's buttons out of the search below, so only the
		// screen's buttons are re-enabled.
		InfoPanel.SetActive(false);
		
		foreach (Button b in GetComponentsInChildren<Button>())
		{
			b.interactable = true;
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void SwitchViews(ScreenBase screen)
	{
		// Hide runs OnDisable, which nulls activeView, so the target is assigned only after
		// hiding.
		previousView = activeView;
		activeView.Hide();
		activeView = screen;
		activeView.Show();
	}

	public void PreviousView()
	{
		SwitchViews(previousView);
	}

	protected void ShowPlayerPicture(bool nav=true)
	{
		PlayerPicture introPicture = ScreenIntro.Instance.PlayerPicture;

		PlayerPicture pp = GameObject.Instantiate(introPicture); 
		
		pp.transform.SetParent(gameObject.transform, false);
		pp.transform.SetAsFirstSibling();

		PlayerPicture.instance.FormatPicture(introPicture.PlayerRawImage.texture);

		// Destroy is deferred to the end of the frame, so pp stays usable below; the copy ends up
		// display-only.
		Destroy(pp.PlayerNameInput.gameObject);
		Destroy(pp.GetComponent<PlayerPicture>());

		if (nav)
		{
			pp.PlayerNameBttn.onClick.RemoveAllListeners();
			pp.PlayerImageBttn.onClick.RemoveAllListeners();

			// Only the image button regains a listener, and it opens the domain summary.
			pp.PlayerImageBttn.onClick.AddListener(()=>{SwitchViews(Controller.Instance.ScreenDomainSummary);});

			pp.PlayerImageBttn.interactable = true;

			pp.transform.localPosition = new Vector2(-530f, 300f);
			pp.transform.localScale = Vector2.one * 0.7f;
		}
	}
}
