/*
 * Shows a popup promoting another game, picked at random from a remotely hosted JSON list, with
 * its image downloaded before the popup scales up. startPopup activates the object at zero scale,
 * and callServer then picks a path. With no connection or an empty list, the popup shows without a
 * game. With no list yet, GetText fetches it. With a list, it picks a game and uses a cached
 * texture or starts LoadImage. The list and textures are static, so every instance shares them
 * once fetched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class EvlaRixPromoBanner : MonoBehaviour {

    string serverURL = "http://ads.example/promo_ads/config.json";
    /// <summary>
    /// Null means the list was never fetched; an empty list means it was fetched but held no other
    /// game.
    /// </summary>
    static List<string> gameIDs = null;

    static Dictionary<string, Texture2D> promoImageTexture = new Dictionary<string, Texture2D>();
    string redirectGameId = string.Empty;

    public enum RESOLUTION_TYPE { portrait, landscape }
    public RESOLUTION_TYPE resolutionType = RESOLUTION_TYPE.landscape;

	// Use this for initialization
	void Start () {
        
    }

    public void startPopup() {
        if (gameObject.active)
            return;

        gameObject.SetActive(true);
        // Zero scale hides the popup while data loads; every path that shows it restores scale 1
        // and plays scaleup.
        transform.localScale = new Vector3(0, 0, 0);
        callServer();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    
    void callServer() {

        if (Application.internetReachability == NetworkReachability.NotReachable) {
            Debug.Log("Error. Check internet connection!");
            transform.localScale = new Vector3(1, 1, 1);
            transform.GetChild(0).GetComponent<Animator>().Play("scaleup");
            return;
        }

        if (gameIDs == null) {
            Debug.Log("callser " + serverURL);
            StartCoroutine(GetText(serverURL));
        }
        else if (gameIDs.Count == 0) {
            transform.localScale = new Vector3(1, 1, 1);
            transform.GetChild(0).GetComponent<Animator>().Play("scaleup");
        }
        else {
            // Random.Range with ints excludes the upper bound, so idx stays inside the list.
            int idx = Random.Range(0, gameIDs.Count);
            // Stored so onGoToGame opens the store page of the game whose image is shown.
            redirectGameId = gameIDs[idx];
            Texture2D texture = null;
            if (promoImageTexture.TryGetValue(redirectGameId, out texture)) {
                transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
                transform.localScale = new Vector3(1, 1, 1);
                transform.GetChild(0).GetComponent<Animator>().Play("scaleup");
            }
            else {
                StartCoroutine(LoadImage(redirectGameId));
            }
        }

    }

    IEnumerator GetText(string url) {
        using (UnityWebRequest www = UnityWebRequest.Get(url)) {
            yield return www.SendWebRequest();
 
            if (www.isNetworkError || www.isHttpError) {
                gameObject.SetActive(false);
                Debug.Log(www.error);
            }
            else {
                // Each gamelist entry is a package id, and this app's own identifier is skipped so
                // it never promotes itself. For example, a list of three ids that includes this
                // app leaves two to choose from.
                SimpleJSON.JSONNode parseData = SimpleJSON.JSON.Parse(www.downloadHandler.text);
                Debug.Log("Evlarix promo confi "+Application.identifier + ":" + parseData["gamelist"].Count);
                gameIDs = new List<string>();
                for (int i = 0; i < parseData["gamelist"].Count; i++) {
                    if (Application.identifier != parseData["gamelist"][i])
                    gameIDs.Add(parseData["gamelist"][i]);
                }

                // If the config lists only this game or nothing, the popup shows with no game.
                if (gameIDs.Count == 0) {
                    // gameIDs is now non-null and empty, so callServer takes its empty-list branch
                    // and shows the popup.
                    callServer();
                    yield break;
                }
                int idx = Random.Range(0, gameIDs.Count);
                redirectGameId = gameIDs[idx];
                StartCoroutine(LoadImage(redirectGameId));
            }
        }
    }

    IEnumerator LoadImage(string gId) {
        // The path joins the enum name, portrait or landscape, with the game id, so each
        // orientation has its own images; the cache key is the id alone.
        WWW www = new WWW("http://ads.example/promo_ads/" + resolutionType + "/" + gId + ".jpg");

        // Polls once per frame until the download finishes.
        while (!www.isDone) {
            yield return null;
        }

        // A failed download closes the popup and caches nothing, like a failed config fetch.
        if (!string.IsNullOrEmpty(www.error)) {
            gameObject.SetActive(false);
            www.Dispose();
            yield break;
        }

        Debug.Log(www.texture.name + ":" + www.url);
        Texture2D temp = null;
        // Only the first texture stored for an id is kept, and later popups reuse it through
        // callServer.
        if (!promoImageTexture.TryGetValue(gId, out temp)) {
            promoImageTexture.Add(gId, www.texture);
        }
       
        transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), 100);
        transform.localScale = new Vector3(1, 1, 1);
        transform.GetChild(0).GetComponent<Animator>().Play("scaleup");
        www.Dispose();
    }

    public void onGoToGame() {
        // With no game chosen, for example when the list is empty, it opens the developer's store
        // page instead.
        if (redirectGameId != string.Empty)
            Application.OpenURL("market://details?id=" + redirectGameId);
        else
            Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }

    public void closepopup() {
        transform.GetChild(0).GetComponent<Animator>().Play("scaledown");
        // The one-second delay lets scaledown play before the object is deactivated; Invoke finds
        // hidepopup by its name string.
        Invoke("hidepopup", 1);
    }

    public void closeapp() {
        transform.GetChild(0).GetComponent<Animator>().Play("scaledown");
        // Same delay as closepopup, so the animation plays before the app quits.
        Invoke("exitgame", 1);
    }

    private void exitgame() {
        gameObject.SetActive(false);
        Application.Quit();
    }

    void hidepopup() {
        gameObject.SetActive(false);
    }

}
