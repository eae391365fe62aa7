using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation dialog allows the user to choose between y/n
/// </summary>
public class ConfirmationDialog : MonoBehaviour {

	public delegate void OnDialogAccepted();
	public event OnDialogAccepted modalYes;

	public delegate void OnDialogCancelled();
	public event OnDialogCancelled modalNo;

	public Text MessageText;
	public Button BttnYes;
	public Button BttnNo;

	// Use this for initialization
	void Awake() {
		BttnYes.GetComponentInChildren<Text>().text = l10n.Translator.GetTranslatedString("txt_yes");
		BttnNo.GetComponentInChildren<Text>().text = l10n.Translator.GetTranslatedString("txt_no");
	}

	// Use this for initialization
	void Start() {
		BttnYes.onClick.AddListener(() => {
			modalYes();
			Destroy(this.gameObject);
		});

		BttnNo.onClick.AddListener(() => {
			modalNo();
			Destroy(this.gameObject);
		});
	}

	// Update is called once per frame
	void Update() {

	}
}
