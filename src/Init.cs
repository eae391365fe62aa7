/*
 * Runs before the main scene: reads the user id from the page URL, requests that user's record
 * through NetworkTools and polls in Update until it completes. The first entry of the reply's data
 * list is parsed into PlayerData and written to PlayerPrefs, where Controller later loads it.
 * MainScene is loaded whether or not the request succeeded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// Init script of the game, loads game configuration, latest user config and unity scene
/// </summary>
public class Init : MonoBehaviour
{

    public NetworkTools NetworkScript;
    public Text Output;

    WWW www;
    bool started = false;
    bool notReported = true;

    // Awake is called when the script instance is being loaded
    void Awake ()
    {
		string user_id = string.Empty;
		// get user id param
		var absoluteUrl = Application.absoluteURL;
		int lastIndex = absoluteUrl.LastIndexOf("?user_id=");
		if (lastIndex != -1)
		{
			// 9 is the length of "?user_id=", so for a URL ending "?user_id=42" the id is "42";
			// anything after it in the URL stays in the id.
			user_id = absoluteUrl.Substring(lastIndex + 9);
		}
		// An empty URL falls back to a fixed id.
		if (absoluteUrl == string.Empty) user_id = "185";
		GetAction(user_id);
	}

    public void GetAction (string user_id)
    {
		// Store user id
		Controller.userID = user_id;
		// Download progress
        started = true;
        notReported = true;
        www = NetworkScript.GET("http://game.example/game-user/" + user_id);
        Output.text = "GET " + www.url;
        Output.text += "\nwaiting...";
    }

    void Update ()
    {
        // The flags make this block run once per request; GetAction re-arms them.
        if (started && www.isDone && notReported)
        {
            notReported = false;
            started = false;

            Output.text = Output.text.Replace ("waiting...", "Done!");
            // An empty body is treated as failure: the error is shown and no data is stored.
            if (www.text == string.Empty)
            {
                Output.text += "\n" + www.error;
            }
            else
            {
                Output.text += "\n" + www.text;
                // Convert incoming data
				WebData webdata = JsonUtility.FromJson<WebData>(www.text);
                if (webdata.data != null && webdata.data.Count > 0)
                {
                    string unescapedJSON = webdata.data[0].data;
                    PlayerData playerData = new PlayerData();
                    JsonUtility.FromJsonOverwrite(unescapedJSON, playerData);
                    // Load data 
                    SavePlayerData(playerData);
                }
            }
			// Load scene
			SceneManager.LoadSceneAsync("MainScene");
			Debug.Log("Init Complete!");
        }
    }

	/// <summary>
	/// Unlike Controller.SavePlayerData, this writes without comparing against the stored value.
	/// </summary>
	static void SavePlayerData(PlayerData playerData) {
		string json = JsonUtility.ToJson(playerData);
		PlayerPrefs.SetString("PlayerData", json);
		Debug.Log("Init SAVE\n" + json);
	}
}
