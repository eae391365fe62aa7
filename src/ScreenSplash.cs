/*
 * Opening screen: asks for a language when none is set yet and locks its language and start
 * buttons while that selector is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using l10n;
using UnityEngine.Events;

public class ScreenSplash : ScreenBase
{
	public static ScreenSplash Instance;

	public Button BttnLang;
	public Button BttnStart;

	protected override void Awake()
	{
		base.Awake();

		if (Language.LanguageNotSet())
		{
			DisplayLanguageSelector();
		}
	}

	protected override void Start(){base.Start();}

	protected override void Update()
	{
		base.Update ();
		
		BttnLang.interactable 			= BttnStart.interactable  = ScreenHasFocus;
	}
}
