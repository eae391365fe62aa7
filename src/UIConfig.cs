/*
 * Holds the app's text and background colours; Awake stores the component in Instance and tints
 * Fade with BGColour.
 */
using UnityEngine;
using UnityEngine.UI;
using l10n;

public class UIConfig : MonoBehaviour {
	public static UIConfig Instance;
	[SerializeField]
	[Header("Set the colour of text type")]
	public Color32 BGColour = new Color32 (218,218,214,200);
	public Color32 TitleColour = new Color32 (255,255,255, 255);
	public Color32 MainColour = new Color32 (86,72,58,255);
	public Color32 AlternativeColour = new Color32 (255,0,0,255);

    public Image Fade; 

    void Awake()
    {
        // Each Awake overwrites this, so the last one to wake wins.
        Instance = this;
        Fade.color = BGColour;
    }

	public void SetColour(Text txt)
	{
		UIConfig ui = UIConfig.Instance;
		// Maps a Text's tag to a colour read through Instance; tags not listed leave the colour
		// unchanged.
		switch(txt.tag)
		{
		case "txt_title_colour":
			txt.color = ui.TitleColour;
			break;
			
		case "txt_main_colour":
			txt.color = ui.MainColour;
			break;
			
		case "txt_alt_colour":
			txt.color = ui.AlternativeColour;
			break;
			
		case "txt_white":
			txt.color = Color.white;
			break;
			
		case "txt_black":
			txt.color = Color.black;
			break;
		}
	}
}
