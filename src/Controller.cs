/*
 * Acts as the scene's hub: Awake sets the static Instance, prepares translations, shows only the
 * splash screen and loads the player's saved data. Player state lives in the static PlayerData and
 * is persisted as JSON in PlayerPrefs under "PlayerData". Each mutating method below looks up a
 * Pathway by its enum, changes it and then calls SavePlayerData.
 */
using System.Collections.Generic;
using UnityEngine;
using l10n;

/// <summary>
/// Controller - manages app, centralized hub
/// </summary>
public class Controller : MonoBehaviour {
	public static Controller Instance;
	public static PlayerData PlayerData;
	public static string userID;
	public GameObject UIContent;
	public GameObject Background;
	public ScreenBase ScreenSplash;
	public ScreenBase ScreenSettings;
	public ScreenBase ScreenIntro;
	public ScreenBase ScreenDomainSummary;
	public ScreenBase ScreenTopics;
	public ScreenBase ScreenTopicSummary;
	public ScreenBase ScreenSteps;
	public ScreenBase ScreenRoadmap;
	public Font Font;
	public LanguageSelector LanguageSelector;
	public ConfirmationDialog ConfirmationDialog;
	public NetworkTools NetworkScript;

	void Awake() {
		Instance = this;
		Background.SetActive(true);
		// Configure translator
		Translator.LoadTranslations();
		Translator.GenerateID2TextMapping(UIContent);
		Translator.LoadActiveLanguage();
		// Hide screens
		ScreenSplash.Show();
		ScreenSettings.Hide();
		ScreenIntro.Hide();
		ScreenDomainSummary.Hide();
		ScreenTopics.Hide();
		ScreenTopicSummary.Hide();
		ScreenSteps.Hide();
		ScreenRoadmap.Hide();
		LoadPlayerData();
	}

	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {

	}

	/// <summary>
	/// If no saved data exists, a fresh player is created and saved at once; the picture is
	/// restored only when saved data exists.
	/// </summary>
	static void LoadPlayerData() {
		if (PlayerPrefs.HasKey("PlayerData")) {
			string playerData = PlayerPrefs.GetString("PlayerData");
			PlayerData = JsonUtility.FromJson<PlayerData>(playerData);
			if (PlayerPrefs.HasKey("PlayerPicture")) {
				// The 1x1 size is a placeholder; LoadImage replaces it with the decoded image's
				// own size.
				Texture2D playerAvatar = new Texture2D(1, 1);
				string b64pic = PlayerPrefs.GetString("PlayerPicture");
				byte[] imageBytes = System.Convert.FromBase64String(b64pic);
				playerAvatar.LoadImage(imageBytes);
				PlayerData.PlayerPicture = playerAvatar;
			}

			Debug.Log("Controller: Initial Load\n" + playerData);
		} else {
			NewPlayer();
		}
	}

	public static void SavePlayerData() {
		string playerData = JsonUtility.ToJson(PlayerData);
		// GetString yields an empty string when the key is absent, so the first save always
		// writes; unchanged data is not rewritten.
		if (PlayerPrefs.GetString("PlayerData") != playerData) {
			PlayerPrefs.SetString("PlayerData", playerData);
			Debug.Log("Controller: SAVE\n" + playerData);
		}
	}

	public static void NewPlayer() {
		PlayerData = new PlayerData();
		PlayerData.SavedPathways = new List<Pathway>();
		SavePlayerData();
	}

	public static Pathway GetPathway(PathwayEnum domain) {
		// Returns null when no saved pathway has that enum value.
		return PlayerData.SavedPathways.Find(x => x.PathwayName == domain);
	}

	/// <summary>
	/// Returns the existing pathway or adds and saves a new one, so through this method each enum
	/// value gets at most one entry.
	/// </summary>
	public static Pathway GetOrInitPathway(PathwayEnum domain) {
		Pathway pathway = GetPathway(domain);
		if (pathway == null) {
			pathway = new Pathway(domain);
			PlayerData.SavedPathways.Add(pathway);
			SavePlayerData();
		}
		return pathway;
	}

	public static void SetPathwayComplete(PathwayEnum domain) {
		Pathway pathway = GetPathway(domain);
		// Moves the pathway to just after the last completed one, keeping completed pathways ahead
		// of the rest in completion order. Example: with [A done, B, C], completing C removes it
		// to give [A, B], finds A at index 0 and inserts C at 1, giving [A, C, B]. With no
		// completed pathway the index is -1, so it goes to the front.
		if (PlayerData.SavedPathways.Count > 1) {					
			PlayerData.SavedPathways.Remove(pathway);
			int index = PlayerData.SavedPathways.FindLastIndex(x => x.Completed == true);
			PlayerData.SavedPathways.Insert(index + 1, pathway);
		}
		pathway.Completed = true;
		SavePlayerData();
	}

	public static bool IsPathwayComplete(PathwayEnum domain) {
		Pathway pathway = GetPathway(domain);
		if (pathway == null) return false;
		return pathway.Completed;
	}

	public static void AddPriority(PathwayEnum domain, Priority priority) {
		Pathway pathway = GetPathway(domain);
		// Contains compares with Equals, so an equal priority is not added twice; the data is
		// saved either way.
		if (!pathway.Priorities.Contains(priority)) {
			pathway.Priorities.Add(priority);
		}
		SavePlayerData();
	}

	public static void UpdatePriorityState(PathwayEnum domain, string priorityName, bool state) {		
		Pathway pathway = GetPathway(domain);
		Priority prior = pathway.Priorities.Find(x => x.PriorityName == priorityName);
		prior.Active = state;
		SavePlayerData();
	}

	public static void AddStepData(PathwayEnum domain, int priorityIndex, Step step) {		
		Pathway pathway = GetPathway(domain);
		// priorityIndex indexes the pathway's Priorities and idx its Steps; an index out of range
		// throws.
		List<Step> steps = pathway.Priorities[priorityIndex].Steps;
		steps.Add(step);
		SavePlayerData();
	}

	public static void RemoveStepData(PathwayEnum domain, int priorityIndex, int idx) {		
		Pathway pathway = GetPathway(domain);
		List<Step> steps = pathway.Priorities[priorityIndex].Steps;
		steps.RemoveAt(idx);
		SavePlayerData();
	}

	public static void UpdateStepData(PathwayEnum domain, int priorityIndex, Step step, int idx) {		
		Pathway pathway = GetPathway(domain);
		List<Step> steps = pathway.Priorities[priorityIndex].Steps;
		steps[idx] = step;
		SavePlayerData();
	}
}
