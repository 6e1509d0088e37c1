/*
 * Bridges the game to an Android Java provider class through AndroidJavaClass. The first instance
 * to run Start becomes the singleton that persists across scene loads; it caches the current
 * Android activity from UnityPlayer and registers the game with InsertGame. Most other methods
 * repeat one pattern: get the provider's static instance, pass it the cached activity with
 * setContext, then call a named Java method with an array whose first entry is
 * Application.identifier. SaveFinishedGame also records the outcome in PlayerPrefs under
 * TransitionFinished.
 */
using UnityEngine;


using UnityEngine.SceneManagement;

public class TransitionSaveSystem : MonoBehaviour
{
    /// <summary>
    /// This is set only by the first Start to run; any later copy destroys its own GameObject.
    /// </summary>
    public static TransitionSaveSystem instance;
    AndroidJavaObject preferencesExample = null;
    /// <summary>
    /// This is filled in Start and passed to setContext on every call, so any call made before
    /// Start passes null.
    /// </summary>
    AndroidJavaObject activityContext = null;

    bool gameSaved;

    public bool level6Finished;

    void Start()
    {
        if (instance == null)
        { 
            instance = this;
            // Keeps this object alive across scene loads, so loading the Cinematic scene does not
            // end the bridge.
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }

        if (preferencesExample == null)
        {
            // The using block disposes of the Java class handle, but the activity object fetched
            // from it is kept.
            using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                activityContext = actClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        //Insert the game
        InsertGame();
    }

    public void InsertGame()
    {
        string[] packageParameters = { Application.identifier };
        // Reset first so that the log below reports any call that did not return true.
        gameSaved = false;
        Debug.Log("INSERTING GAME?");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.renvonix.transition.TransitionProvider"))
        {
            if (jc != null)
            {
                Debug.Log("SAVING");
                // Each call fetches the provider instance again and resets the context before
                // calling the real method, overwriting preferencesExample.
                preferencesExample = jc.CallStatic<AndroidJavaObject>("instance");
                preferencesExample.Call("setContext", activityContext);
                gameSaved = preferencesExample.Call<bool>("InsertGame", packageParameters);
            }
        }


        if (!gameSaved)
        {
            Debug.Log("There was a problem when saving the game");
        }
    }

    public void Level6Finished()
    {
        string[] packageParameters = { Application.identifier };
        bool gameFinished = false;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.renvonix.transition.TransitionProvider"))
        {
            if (jc != null)
            {
                preferencesExample = jc.CallStatic<AndroidJavaObject>("instance");
                preferencesExample.Call("setContext", activityContext);
                gameFinished = preferencesExample.Call<bool>("Level6Finished", packageParameters);
            }
        }


        if (!gameFinished)
        {
            Debug.Log("There was a problem when saving the game");
        }
    }

    //Get transition information
    public string GetGame()
    {
        string[] packageParameters = { Application.identifier };
        string gameInfo = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.renvonix.transition.TransitionProvider"))
        {
            if (jc != null)
            {
                preferencesExample = jc.CallStatic<AndroidJavaObject>("instance");
                preferencesExample.Call("setContext", activityContext);
                // The reply is returned as text; TransitionPopupManager converts it with
                // bool.Parse.
                gameInfo = preferencesExample.Call<string>("GetGame", packageParameters);
            }
        }

        return gameInfo;
    }

    public void SaveFinishedGame(int earnedCoins, int earnedMedals, string earnedChest)
    {
        // All values go to Java as strings, in this order: identifier, coins, medals, chest.
        string[] packageParameters = { Application.identifier, earnedCoins.ToString(), earnedMedals.ToString(), earnedChest };
        bool gameFinished = false;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.renvonix.transition.TransitionProvider"))
        {
            if (jc != null)
            {
                preferencesExample = jc.CallStatic<AndroidJavaObject>("instance");
                preferencesExample.Call("setContext", activityContext);
                gameFinished = preferencesExample.Call<bool>("SaveFinishedGame", packageParameters);
            }
        }
        // Stores 1 only when the Java call returns true, otherwise 0. TransitionPopupManager shows
        // its popup only while this value is not 1.
        PlayerPrefs.SetInt("TransitionFinished", gameFinished == true ? 1 : 0);
        Debug.Log("SAVED GAME " + gameFinished);
    }

    //Set the transition scene to load
    public void LoadScene()
    {
        SceneManager.LoadScene("Cinematic");
    }

    public void SaveData()
    {
        string[] packageParameters = { Application.identifier };
        bool goodResult = false;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.renvonix.transition.TransitionProvider"))
        {
            if (jc != null)
            {
                preferencesExample = jc.CallStatic<AndroidJavaObject>("instance");
                preferencesExample.Call("setContext", activityContext);
                // Calls the same Java InsertGame method as InsertGame does, but only logs the
                // result.
                goodResult = preferencesExample.Call<bool>("InsertGame", packageParameters);
            }
        }
        Debug.Log("SAVED GAME " + goodResult);
    }

    public void PrintData()
    {
        string[] packageParameters = { Application.identifier };
        string info = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.renvonix.transition.TransitionProvider"))
        {
            if (jc != null)
            {
                preferencesExample = jc.CallStatic<AndroidJavaObject>("instance");
                preferencesExample.Call("setContext", activityContext);
                info = preferencesExample.Call<string>("GetGame", packageParameters);
            }
        }

        Debug.Log("INFO " + info);
    }

    public void UpdateData()
    {
        string[] packageParameters = { Application.identifier, "5000" };
        bool goodResult = false;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.renvonix.transition.TransitionProvider"))
        {
            if (jc != null)
            {
                preferencesExample = jc.CallStatic<AndroidJavaObject>("instance");
                preferencesExample.Call("setContext", activityContext);
                // Calls the Java FinishGame method with the identifier and the fixed value "5000".
                goodResult = preferencesExample.Call<bool>("FinishGame", packageParameters);
            }
        }
        Debug.Log("UPDATED GAME " + goodResult);
    }
}
