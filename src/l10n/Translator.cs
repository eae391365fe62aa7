using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace l10n {
public static class Translator {

	public const string TRANSLATIONS_FILENAME = "translated_strings";

	public static Dictionary<string, Text[]> ID2Text = new Dictionary<string, Text[]>();
	public static Dictionary<string, string[]> Translations = new Dictionary<string, string[]>();
	public static bool TranslationsLoaded = false;

	public static void LoadActiveLanguage()
	{
		Debug.Log ("UI Language set to: " + Language.ActiveLanguage);
		foreach (KeyValuePair<string, Text[]> kvp in Translator.ID2Text)
		{
			var txtID = kvp.Key;
			Text[] ts = kvp.Value;
			try
			{
				foreach (var t in ts)
				{
					t.text = GetTranslatedString(txtID);
				}
			}
			catch (KeyNotFoundException e)
			{
				if (!txtID.StartsWith("common_"))
				{
					Debug.LogWarning(e.Message + " - " + txtID);
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e.Message + " - " + txtID + "\n" + e.StackTrace);
			}
		}
	}

	public static bool ExpectedInDictionary(string str)
	{
		// Starts with underscore, starts with common, set at runtime or blank - can be ignored *if*:
		// if *not* in dictionary, and *not* found - must be checked to not produce a warning (others such as numbers)
		// if in dictionary, and blank - never happens... treated as not translated - English
		// if in dictionary, and 'set_at_runtime, fixed_text' - at parsing of file added as if translated, then set at runtime
		// i.e. all 3 will be present, translated strings entries (in theory)
		
		if ( str.StartsWith("_") || str.StartsWith("common_") || str == "set_at_runtime" || str == "blank" || str == "fixed_text")
		{
			return false;
		}
		return true;
	}

	// Use with debug breakpoint after a Ctrl+P is done to check component updated (and used vector to update others)
	public static void GenerateID2TextMapping(GameObject go)
	{
		var ts = go.GetComponents<Text>();
		if (ts.Length > 0)
		{		
			if (ExpectedInDictionary(go.name) && ExpectedInDictionary(ts[0].text))
			{
				if (ID2Text.ContainsKey(go.name))
				{
					ID2Text[go.name] = ID2Text[go.name].Concat(ts);
				}
				else
				{
					ID2Text.Add(go.name, ts);
				}
			}
		}
		foreach (Transform child in go.transform)
		{
			GenerateID2TextMapping(child.gameObject);
		}
	}

	public static void LoadTranslations()
	{
		Translations = new Dictionary<string, string[]>();
		TranslationsLoaded = false;
		TextAsset file = Resources.Load<TextAsset>(TRANSLATIONS_FILENAME);
		if (file == null)
		{
			Debug.LogWarning("Cannot find the translation file: " + TRANSLATIONS_FILENAME + ".txt");
			return;
		}
		string data = file.text.Replace("\r", string.Empty);
		string[] lines = data.Split('\n');
		foreach (var line in lines)
		{
			// Ignore blank lines (even if last one)
			if (line == string.Empty)
				continue;
			if (line.Contains("\t"))
			{
				string[] words = line.Split('\t');
				var id = words[0];
				if (words[0] == string.Empty)
					continue;
				string[] translations = words.Slice(1);
				if (Translations.ContainsKey(id))
				{
					Debug.LogError("Key Exists: " + id);
				}
				else
				{
					Translations.Add(id, translations);
				}
			}
			else
			{
				Debug.LogWarning("Line in \"translated_strings.txt\" file cannot be parsed: \"" + line + "\"");
			}
		}
		TranslationsLoaded = true;
	}

	public static string GetTranslatedString(string TextID)
	{
		return GetLocalString(Language.ActiveLanguage, TextID);
	}

	public static string GetLocalString(Language.AppLanguage Locale, string TextID)
	{
		string translation;

		try
		{
			translation = Translations[TextID][(int)Locale];
			if (translation == string.Empty)
			{	// not supported yet - use English if blank translation
				translation = Translations[TextID][0];
			}
		}           
		catch(KeyNotFoundException e)
		{
			Debug.LogWarning(e.Message + " - " + TextID);
			translation = TextID;
		}
		catch(Exception e)
		{
			Debug.LogError(TextID + " - " +  e.Message + "\n" + e.StackTrace);
			translation = TextID;
		}
		return translation;
	}
	
}
}
