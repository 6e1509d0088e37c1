/*
 * Collects a play session's statistics as strings and posts them as one form submission to
 * BASE_URL. SetData stores the values, adds the app identifier, version and ReadLoadBVC.BVC, then
 * calls Send; pressing U in Update also calls Send with whatever is currently stored. Send only
 * starts the Post coroutine while onlyOnce is true and then clears it; Update counts time while it
 * is false and sets it back after more than two seconds, so at most one post starts per cooldown.
 * Post maps each value onto a fixed form entry key and sends the encoded body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class SendToGoogle : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; later instances leave it pointing at that first one.
    /// </summary>
    public static SendToGoogle Instance;

    /// <summary>
    /// Every value starts as "no data", so a Send before any SetData, such as pressing U right
    /// away, posts these placeholders, including for name, version and BVC.
    /// </summary>
    private string Name = "no data", Version = "no data", BVC = "no data", Level = "no data", TimeToFinishLevel = "no data", AmmoWatches = "no data", DeathWatches = "no data", WeaponsPicked = "no data",
                    AmmosPicked = "no data", HealthsPicked = "no data", ShotsFired = "no data", Accuracy = "no data", AverageDieTime = "no data", LowDieTime = "no data",
                    DeathTimeArray = "no data", DeathPlacesArray = "no data", AverageAmmoTime = "no data", LowAmmoTime = "no data", AmmoPlaceLow = "no data", AmmoPlacesArray = "no data",
                    DistanceBtwDeathsArray = "no data", DistanceBtwAmmoArray = "no data", MapURL = "no data", realAccuracy_s = "no data", ammoPickupPlaces_s = "no data", weaponPickupPlaces_s = "no data";

    /// <summary>
    /// True means the next Send may post. It is serialized, so setting it false in the Inspector
    /// holds back the first post until the cooldown has run once.
    /// </summary>
    [SerializeField] private bool onlyOnce = true;
    /// <summary>
    /// Seconds since the last post; it only grows while onlyOnce is false and is zeroed when
    /// posting is re-enabled.
    /// </summary>
    private float timer;

    [SerializeField] private string BASE_URL =
        "https://docs.google.com/forms/d/e/YOUR_FORM_ID/formResponse"; // Google form url

    private void Awake()
    {
        if (Instance)
        {
        }
        else
        {
            Instance = this;
        }
    }

    /// <summary>
    /// This update allows to send data with a keyboard button.
    /// </summary>
    private void Update()
    {
        
        if (!onlyOnce)
        {
            timer += Time.deltaTime;
            // Example: after a post at time 0, the first frame where timer exceeds 2 re-enables
            // posting, and since timer restarts at 0, each cooldown is measured from scratch.
            if (timer > 2f)
            {
                timer = 0f;
                onlyOnce = true;
            }
        }

        // Uses the stored values; inside the cooldown this still logs but Send posts nothing.
        if (Input.GetKeyDown(KeyCode.U))
        {
            Debug.LogFormat("<color=blue>Sending data to google</color>");
            Send();
        }
    }

    // Set all the variables and send them to google sheets
    public void SetData(string level_G, string timeLog_G, string AmmoWatchesLog_G, string DeathWatchesLog_G, string WeaponsPickedLog_G, string AmmosPickedLog_G,
        string HealthsPickedLog_G, string ShotsFiredLog_G, string AccuracyLog_G, string AverageDieTimeLog_G, string LowDieTimeLog_G, string deathTimeArray_G, string deathPlacesString_G,
        string AverageAmmoTimeLog_G, string LowAmmoTimeLog_G, string AmmoPlaceLowLog_G, string ammoPlacesString_G, string DistanceBtwDeaths_G, string DistanceBtwAmmo_G,
        string MapFullURL_G, string realAccuracy_G, string ammoPickupPlaces_G, string weaponPickupPlaces_G)
    {
        // Read at every call, so these reflect the current build and whatever ReadLoadBVC loaded,
        // or its "0" default.
        Name = Application.identifier;
        Version = Application.version;
        BVC = ReadLoadBVC.BVC;

        
        Level = level_G;
        TimeToFinishLevel = timeLog_G;
        AmmoWatches = AmmoWatchesLog_G;
        DeathWatches = DeathWatchesLog_G;
        WeaponsPicked = WeaponsPickedLog_G;
        AmmosPicked = AmmosPickedLog_G;
        HealthsPicked = HealthsPickedLog_G;
        ShotsFired = ShotsFiredLog_G;
        Accuracy = AccuracyLog_G;
        AverageDieTime = AverageDieTimeLog_G;
        LowDieTime = LowDieTimeLog_G;
        DeathTimeArray = deathTimeArray_G;
        DeathPlacesArray = deathPlacesString_G;
        AverageAmmoTime = AverageAmmoTimeLog_G;
        LowAmmoTime = LowAmmoTimeLog_G;
        AmmoPlaceLow = AmmoPlaceLowLog_G;
        AmmoPlacesArray = ammoPlacesString_G;
        DistanceBtwDeathsArray = DistanceBtwDeaths_G;
        DistanceBtwAmmoArray = DistanceBtwAmmo_G;
        MapURL = MapFullURL_G;
        realAccuracy_s = realAccuracy_G;
        ammoPickupPlaces_s = ammoPickupPlaces_G;
        weaponPickupPlaces_s = weaponPickupPlaces_G;
        
        // The fields are overwritten even when Send then skips: a SetData within two seconds of
        // the last post stores its values without posting them, and they go out only with a later
        // Send, such as the U key.
        Send();
    }

    // Helper function to create the Coroutine and send the data to google forms
    public void Send()
    {
        
        // Clearing the flag before the coroutine starts makes a second call in the same frame a
        // no-op.
        if (onlyOnce)
        {
            onlyOnce = false;
            StartCoroutine(
                Post(Name, Version, BVC, Level, TimeToFinishLevel, AmmoWatches, DeathWatches, WeaponsPicked, AmmosPicked, HealthsPicked, ShotsFired, Accuracy,
                    AverageDieTime, LowDieTime, DeathTimeArray, DeathPlacesArray, AverageAmmoTime, LowAmmoTime, AmmoPlaceLow, AmmoPlacesArray, DistanceBtwDeathsArray, DistanceBtwAmmoArray,
                    MapURL, realAccuracy_s, ammoPickupPlaces_s, weaponPickupPlaces_s));
        }
    }

    // With Google sheets, "entry."+any number is necessary to set every variable that is being sent in BASE_URL
    private IEnumerator Post(string name, string version, string bvc, string level, string timeLog, string AmmoWatchesLog, string DeathWatchesLog, string WeaponsPickedLog,
        string AmmosPickedLog, string HealthsPickedLog, string ShotsFiredLog, string AccuracyLog, string AverageDieTimeLog, string LowDieTimeLog, string deathTimeArray, string deathPlacesString,
        string AverageAmmoTimeLog, string LowAmmoTimeLog, string AmmoPlaceLowLog, string ammoPlacesString, string DistanceBtwDeaths, string DistanceBtwAmmo, string MapURL, string RealAccuracy, 
        string AmmoPickupPlaces, string weaponPickupPlaces)
    {
        // Post's arguments are positional: each lands under the entry key on its line, so swapping
        // two arguments in Send's call swaps the form fields they arrive in.
        WWWForm form = new WWWForm();
        form.AddField("entry.643253983", name);
        form.AddField("entry.1536995864", version);
        form.AddField("entry.728566669", bvc);
        
        form.AddField("entry.1891192937", level);
        form.AddField("entry.273792491", timeLog);
        form.AddField("entry.940789225", AmmoWatchesLog);
        form.AddField("entry.1285771376", DeathWatchesLog);
        form.AddField("entry.1112704049", WeaponsPickedLog);
        form.AddField("entry.751195323", AmmosPickedLog);
        form.AddField("entry.1485494873", HealthsPickedLog);
        form.AddField("entry.1709031375", ShotsFiredLog);
        form.AddField("entry.464646996", AccuracyLog);
        form.AddField("entry.1428747630", AverageDieTimeLog);
        form.AddField("entry.48208257", LowDieTimeLog);
        form.AddField("entry.149706360", deathTimeArray);
        form.AddField("entry.1962661042", deathPlacesString);
        form.AddField("entry.260279047", AverageAmmoTimeLog);
        form.AddField("entry.1016256643", LowAmmoTimeLog);
        form.AddField("entry.611810427", AmmoPlaceLowLog);
        form.AddField("entry.2089447108", ammoPlacesString);
        form.AddField("entry.1097706292", DistanceBtwDeaths);
        form.AddField("entry.1118889163", DistanceBtwAmmo);
        form.AddField("entry.1043418432", MapURL);
        form.AddField("entry.1856912743", RealAccuracy);
        form.AddField("entry.1669185658", AmmoPickupPlaces);
        form.AddField("entry.1439379512", weaponPickupPlaces);

        // Passing the encoded body as raw bytes makes the WWW request a POST to BASE_URL.
        byte[] rawData = form.data;
        WWW www = new WWW(BASE_URL, rawData);
        // Logged as soon as the request is created, before any reply; the coroutine only waits for
        // completion and reads neither the error nor the response.
        Debug.LogFormat("<color=green>Data sent to google</color>");
        yield return www;
    }

    
}
