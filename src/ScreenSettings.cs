/*
 * Settings screen offering language, player reset and quit; a reset asks for confirmation, and on
 * yes starts a new player and returns to the splash screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using l10n;
using UnityEngine.Events;

public class ScreenSettings : ScreenBase
{
	public static ScreenSettings Instance;

	public Button BttnBack;
	public Button BttnLang;
	public Button BttnReset;
	public Button BttnQuit;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void Start(){base.Start();}

	protected override void Update ()
	{
		base.Update ();
		
		// All four buttons lock while a confirmation dialog or language selector is open.
		BttnQuit.interactable 		= BttnReset.interactable = BttnLang.interactable = BttnBack.interactable  = ScreenHasFocus;
	}

	public void ResetPlayer()
	{
		string msg 						= Translator.GetTranslatedString ("dialog_reset_player");

		ConfirmationDialog conf 		= DisplayConfirmationDialog();
		conf.MessageText.text			= msg;
		conf.modalYes					+= ConfirmPlayerReset;
		conf.modalNo					+= CancelPlayerReset;
	}

	private void ConfirmPlayerReset()
	{
		// Runs only from the dialog's yes handler.
		Controller.NewPlayer();
		SwitchViews(Controller.Instance.ScreenSplash);
	}

	private void CancelPlayerReset() {}

	public void Quit()
	{
		Exit();
	}
}
