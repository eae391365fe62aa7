/*
 * Serializable holder for one player's name, setup state, picture and saved pathway progress.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData{
	public string PlayerName = string.Empty;
    public bool SetupValid = false;

    public int IntroProgress = 0;
    /// <summary>
    /// Each entry pairs a phase with its saved pathways.
    /// </summary>
    public List<KeyValuePair<PhaseEnum, List<Pathway>>> SavedStatus;
    public List<Pathway> SavedPathways;

    public Texture2D PlayerPicture;

}
