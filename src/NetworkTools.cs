/*
 * Starts HTTP requests with the WWW class and returns them at once. A coroutine on this component
 * only waits for completion and logs success or the error, so callers poll the returned object
 * themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Network tools for GET/POST http requests
/// </summary>
public class NetworkTools : MonoBehaviour {
    public NetworkTools() {

    }

    public WWW GET(string url) {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www, "GET"));
        return www;
    }

    public WWW POST(string url, string data) {
        WWWForm form = new WWWForm();
        // Each POST form carries a fixed extra field alongside the data field.
        form.AddField("aaa", "zzz");
        form.AddField("data", data);

        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www, "POST"));
        return www;
    }

    private IEnumerator WaitForRequest(WWW www, string method) {
        yield return www;

        // check for errors
        if (www.error == null) {
            Debug.Log("WWW " + method + " Ok! + (" + www.url + "): " + www.text);
        } else {
            Debug.Log("WWW " + method + " Error: " + www.error);
        }
    }
}
