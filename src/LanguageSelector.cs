/*
 * Labels each child button with its language's own name; a click makes that language active,
 * reloads translations and destroys the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using l10n;

/// <summary>
/// Language selector - Manages language menu, loads translation keys
/// </summary>
public class LanguageSelector : MonoBehaviour {

	public static LanguageSelector Instance;

	void Awake() {
		Button[] buttons = GetComponentsInChildren<Button>();
		foreach (Button b in buttons) {
			// E.g. a button named "EnButton" gives code "en"; shorter names throw.
			string code = b.name.Substring(0, 2).ToLower();
			Language.AppLanguage lang = Language.LanguageString2Enum(code);
			string label = Translator.GetLocalString(lang, "txt_locale");

			Text t = b.GetComponentInChildren<Text>();
			t.text = label;
			b.onClick.AddListener(() => {
				Language.ActiveLanguage = lang;
				Translator.LoadActiveLanguage();
				Destroy(this.gameObject);
			});
		}
	}
}
