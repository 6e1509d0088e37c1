using System.Collections;
using UnityEngine;

public class SendLog : MonoBehaviour
{
    // Web server url that will save data
	public string postDataURL = "http://logs.example/PlayerAI/WriteLog.php";
    
    // Current log
    public string log = "No log added";
 
    // Url including post data
    private string URL = string.Empty;
 
    private void Start()
    {
        // Posts the current log once, as soon as the component starts.
        SendPlayerAILog();
    }
    
    /// <summary>
    /// Call this function to send the data to the server
    /// </summary>
    public void SendPlayerAILog()
    {
        // Each call starts an independent coroutine, so repeated calls post in parallel.
        StartCoroutine(PostData(log));    
    }
 
    /// <summary>
    /// Posts the data to the server
    /// </summary>
    /// <param name="action"></param>
    /// <returns></returns>
    private IEnumerator PostData(string action)
    {
        // Used to prevent url caching
        URL = string.Format("{0}?var={1}", postDataURL, Random.value);
        // The query holds a random value so each request URL differs and caching cannot reuse an
        // earlier answer.
        Debug.Log("URL: " + URL);
        WWWForm form = new WWWForm();
        form.AddField("action", action);
        WWW dataPost = new WWW(URL, form);
 
        // Yield until we receive the data
        Debug.Log("SendingData");
        // Suspends the coroutine until the request finishes or fails.
        yield return dataPost;
        Debug.Log("receiving feedback");
        // A null error means the server answered; its reply body is logged.
        if (dataPost.error != null)
        {
            Debug.Log("There was an error saving data: " + dataPost.error);
        }
        else
        {
            Debug.Log(dataPost.text);   
        }
    }
}
