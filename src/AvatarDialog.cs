/*
 * Replaces each child Text's content on enable with the translation looked up by that Text
 * object's name.
 */
using UnityEngine;
using UnityEngine.UI;
using l10n;

public class AvatarDialog : MonoBehaviour {

	public Button LoadAvatar;
	public Button MakeAvatar;
	public Button DefaultAvatar;
	public Button Cancel;

	// Use this for initialization
	private void OnEnable() {
		// translate elements
		foreach (Text t in GetComponentsInChildren<Text>()) {
			t.text = Translator.GetTranslatedString(t.name);
		}
	}
}
