/*
 * Sends GET requests to one fixed API endpoint and reports each outcome as a SERVER_RESPONSE event
 * through the inherited TriggerEvent. callServer appends its argument to the base URL and runs
 * GetText as a coroutine, which waits for the reply and fills an EventParam with SUCCESS and the
 * body text, or FAILED and null data.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;



public class HTTPCommunication : EventManager
{
    public EventHandler<EventArgs> OnServerResponse;
    /// <summary>
    /// The base URL ends in the jsonString query key, so the argument to callServer is appended as
    /// is and must already be valid inside a query string.
    /// </summary>
    private string serverURL = "http://gameapi.example:8000/CasualGamesAPI/GameApiServlet?jsonString=";

    public HTTPCommunication()
    {
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public void callServer(string url)
    {
        Debug.Log("callser "+url);
        StartCoroutine(GetText(serverURL + url));
    }

    IEnumerator GetText(string url)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();
            EventParam eventParams = new EventParam();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
                eventParams.type = "FAILED";
                eventParams.data = null;
            }
            else
            {
                
                eventParams.type = "SUCCESS";
                eventParams.data = www.downloadHandler.text;
                Debug.Log(www.downloadHandler.text);
            }

            // One event is raised per request, whichever branch ran, before the using block
            // disposes the request.
            TriggerEvent("SERVER_RESPONSE", eventParams);
        }
    }

    
}
