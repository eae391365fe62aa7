/*
 * Listens to link clicks on the TextPic component while enabled and opens only http or https
 * targets in the browser, logging any other link.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

/// <summary>
/// Detects if an embedded link is pressed
/// </summary>
public class HrefManager : MonoBehaviour {

	private void OnEnable() {
		gameObject.GetComponent<TextPic>().onHrefClick.AddListener(OnHrefClick);
	}

	private void OnDisable() {
		gameObject.GetComponent<TextPic>().onHrefClick.RemoveListener(OnHrefClick);
	}

	private void OnHrefClick(string hrefName) {
		Debug.Log("Click on the " + hrefName);
		if (hrefName.StartsWith("http://") || hrefName.StartsWith("https://")) {
			Application.OpenURL(hrefName);
			Debug.Log("Bang");
		} else {
			Debug.Log("Not a web link!");
		}
	}
}
