/*
 * Holds one domain's enum value, translation key, sprite and colours, and derives its translated
 * name, description and topic keys from that key.
 */
using System.Collections.Generic;
using UnityEngine;
using l10n;

/// <summary>
/// Domain Config - Configures a domain
/// </summary>
[System.Serializable]
public class DomainConfig {
	public PathwayEnum DomainName;
	public string L10nName;
	public Sprite Sprite;
	public Color32 Colour;
	public Color32 TextColour;
	[System.NonSerialized]
	public List<string> TopicNames = new List<string>();

	public string LocalDomainName {
		get {
			return Translator.GetTranslatedString(L10nName);
		}
	}

	public string LocalDomainDesc {
		get {
			return Translator.GetTranslatedString(L10nName + "_desc");
		}
	}

	public int DomainIndex {
		get {
			return (int)DomainName;
		}
	}

	public void Init() {
		foreach (string key in l10n.Translator.Translations.Keys) {
			if (key.StartsWith(L10nName + "_")) {
				// Example: with L10nName "fin", "fin_rent" is added while "fin_desc",
				// "fin_rent_desc" and "fin_instruction" are skipped.
				if (key.EndsWith("_desc") || key == L10nName + "_instruction") continue;
				TopicNames.Add(key);
			}
		}
	}

	public string ListToString() {
		string result = string.Empty;
		foreach (string s in TopicNames) {
			// Each name gets a leading space, so a non-empty result starts with a space.
			result += " " + Translator.GetTranslatedString(s);
		}

		return result;
	}
}
