using UnityEngine;

[System.Serializable]
public class PhaseConfig {
	public PhaseEnum PhaseName;
	public Color32 Colour;
	public Color32 TextColour;
	///<summary>
	/// L10n string containing helptext
	/// </summary>
	public string L10nName {
		get {
			return "txt_" + PhaseName;
		}
	}
	public int PhaseIndex {
		get {
			return (int)PhaseName;
		}
	}
	/// <summary>
	/// returns translated phase text
	/// </summary>
	public string LocalDomainName {
		get {
			return l10n.Translator.GetTranslatedString(L10nName);
		}
	}
}//End of class
