/*
 * Holds per-level balance values, fills them from JSON, and serves the value for whichever scene
 * is active. One instance is kept in the static instance field and survives scene loads. Settings
 * come from one of three sources: text handed to UseNewSettings, which is cached to a file under
 * persistentDataPath; that cached file; or a TextAsset bundled in Resources. Each path ends in
 * ParseJson, which copies recognised keys into the fields. The getters then pick a level's value
 * by the active scene's name, returning 0 for any scene other than Level1 to Level6.
 */
using MiniJSON2;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BalanceCentral : MonoBehaviour
{
    //Public
    public static BalanceCentral instance;

    /// <summary>
    /// Serialized, but Awake assigns it unconditionally on every run, so a value typed into the
    /// Inspector is replaced before anything can read it.
    /// </summary>
    [SerializeField]
    private string dynamicBalanceURL;
    public string DynamicBalanceURL { get { return dynamicBalanceURL; } }



    [Header("Others")]
    [SerializeField]
    private int others_invulnerabilityDuration;



    /// <summary>
    /// Each level block holds the same six values. The Inspector values act as defaults and stay in
    /// force for any key the JSON leaves out. LevelBalanceManager reads five of them, all but
    /// numberOfClips, as percentage changes to values already in the scene.
    /// </summary>
    [Header("Level 1")]
    [SerializeField]
    private float level1_numberOfClips;
    [SerializeField]
    private float level1_ammoDrops;
    [SerializeField]
    private float level1_aiDamage;
    [SerializeField]
    private float level1_aiHealthPoints;
    [SerializeField]
    private float level1_healthPacks;
    [SerializeField]
    private float level1_playerSpeed;

    [Header("Level 2")]
    [SerializeField]
    private float level2_numberOfClips;
    [SerializeField]
    private float level2_ammoDrops;
    [SerializeField]
    private float level2_aiDamage;
    [SerializeField]
    private float level2_aiHealthPoints;
    [SerializeField]
    private float level2_healthPacks;
    [SerializeField]
    private float level2_playerSpeed;

    [Header("Level 3")]
    [SerializeField]
    private float level3_numberOfClips;
    [SerializeField]
    private float level3_ammoDrops;
    [SerializeField]
    private float level3_aiDamage;
    [SerializeField]
    private float level3_aiHealthPoints;
    [SerializeField]
    private float level3_healthPacks;
    [SerializeField]
    private float level3_playerSpeed;

    [Header("Level 4")]
    [SerializeField]
    private float level4_numberOfClips;
    [SerializeField]
    private float level4_ammoDrops;
    [SerializeField]
    private float level4_aiDamage;
    [SerializeField]
    private float level4_aiHealthPoints;
    [SerializeField]
    private float level4_healthPacks;
    [SerializeField]
    private float level4_playerSpeed;

    [Header("Level 5")]
    [SerializeField]
    private float level5_numberOfClips;
    [SerializeField]
    private float level5_ammoDrops;
    [SerializeField]
    private float level5_aiDamage;
    [SerializeField]
    private float level5_aiHealthPoints;
    [SerializeField]
    private float level5_healthPacks;
    [SerializeField]
    private float level5_playerSpeed;

    [Header("Level 6")]
    [SerializeField]
    private float level6_numberOfClips;
    [SerializeField]
    private float level6_ammoDrops;
    [SerializeField]
    private float level6_aiDamage;
    [SerializeField]
    private float level6_aiHealthPoints;
    [SerializeField]
    private float level6_healthPacks;
    [SerializeField]
    private float level6_playerSpeed;

    /// <summary>
    /// Names both the cached file, with .json appended, and the Resources asset, so the bundled
    /// fallback must be a TextAsset with exactly this name.
    /// </summary>
    private const string balanceSettingsFileName = "DynamicBalanceSettings";
    /// <summary>
    /// Text last chosen by UseNewSettings or UseCurrentSettings. ParseJson reads only this field,
    /// so one of those two methods must set it first.
    /// </summary>
    private string jsonToRead;
    /// <summary>
    /// Assigned in Start, so both Use methods must not be called before this object's Start has
    /// run.
    /// </summary>
    private string dataPath;

    private void Awake()
    {
        // A second copy does not replace instance. Destroy is deferred, so the rest of Awake still
        // runs for that copy and it still builds a URL.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        // Builds the query value from the local time text by stripping slashes, colons, spaces and
        // PM, so the value changes as the clock moves and repeated requests differ in URL. The
        // exact text follows the system's culture date and time format.
        string time = System.DateTime.Now.ToString();
        string yearMonthDay = time.Replace("/", string.Empty).Replace(":", string.Empty).Replace(" ", string.Empty).Replace("PM", string.Empty);

        Debug.LogFormat("Balance Settings package name: {0}", bundleId);
        // bundleId puts the application identifier into the path, so apps with different
        // identifiers request different URLs.
        dynamicBalanceURL = string.Format("http://balance.example/DynamicVariables/{0}/balance-settings.json?q={1}", bundleId, yearMonthDay);
        Debug.LogFormat("Balance Settings URL: {0}", dynamicBalanceURL);
    }
    public static string bundleId
    {
        get { return Application.identifier; }
    }

    private void Start()
    {
        // Keeps this object, and the values it has loaded, alive across scene loads; the level
        // getters then answer for whichever scene is active at the moment they are called.
        DontDestroyOnLoad(this.gameObject);
        dataPath = Application.persistentDataPath + "/" + balanceSettingsFileName + ".json";
    }

    /// <summary>
    /// The text is deserialized twice: once here only to check that it is a JSON object, and again
    /// in ParseJson to read it.
    /// </summary>
    public void UseNewSettings(string jsonText)
    {
        // Text that is not a JSON object, such as an error or proxy page, is neither cached nor
        // read; the saved copy or the bundled resource is used instead.
        if (!(Json.Deserialize(jsonText) is Dictionary<string, object>))
        {
            UseCurrentSettings();
            return;
        }
        jsonToRead = jsonText;
        // Caches the downloaded text before parsing, so the next run can fall back to it.
        File.WriteAllText(dataPath, jsonText);

        ParseJson();
    }

    /// <summary>
    /// Prefers the cached copy of the last accepted download over the bundled asset. When no cache
    /// file exists, the Resources asset must exist, since its text is read without a null check.
    /// </summary>
    public void UseCurrentSettings()
    {
        if (File.Exists(dataPath))
        {
            // The cache is written only by UseNewSettings after its object check, so it holds a
            // JSON object unless it was changed outside this class.
            jsonToRead = File.ReadAllText(dataPath);
        }
        else
        {
            TextAsset _text = Resources.Load<TextAsset>(balanceSettingsFileName);

            jsonToRead = _text.text;
        }

        ParseJson();
    }

    private void ParseJson()
    {
        // The as-cast yields null for anything that is not a JSON object, and the loop below needs
        // a non-null dictionary.
        Dictionary<string, object> jsonData = Json.Deserialize(jsonToRead) as Dictionary<string, object>;
        foreach (KeyValuePair<string, object> item in jsonData)
        {
            // Keys are upper-cased before matching, so level1_AmmoDrops and LEVEL1_AMMODROPS set
            // the same field. Unrecognised keys are skipped and absent keys keep their current
            // values. If one field is named twice with different casing, whichever entry is
            // enumerated later wins.
            switch (item.Key.ToUpper())
            {
                // ToString then Parse accepts the value whether the parser produced a number or a
                // string. int.Parse rejects a fractional value such as 2.5 with a FormatException,
                // which ends the loop with earlier keys applied and later ones unread.
                case "OTHERS_INVULNERABILITYDURATION": others_invulnerabilityDuration = int.Parse(item.Value.ToString()); break;

                // Level values are parsed as floats, so fractional percentages such as 12.5 are
                // accepted; a value that is not a number throws just as in the int case above.
                case "LEVEL1_NUMBEROFCLIPS": level1_numberOfClips = float.Parse(item.Value.ToString()); break;
                case "LEVEL1_AMMODROPS": level1_ammoDrops = float.Parse(item.Value.ToString()); break;
                case "LEVEL1_AIDAMAGE": level1_aiDamage = float.Parse(item.Value.ToString()); break;
                case "LEVEL1_AIHEALTHPOINTS": level1_aiHealthPoints = float.Parse(item.Value.ToString()); break;
                case "LEVEL1_HEALTHPACKS": level1_healthPacks = float.Parse(item.Value.ToString()); break;
                case "LEVEL1_PLAYERSPEED": level1_playerSpeed = float.Parse(item.Value.ToString()); break;

                case "LEVEL2_NUMBEROFCLIPS": level2_numberOfClips = float.Parse(item.Value.ToString()); break;
                case "LEVEL2_AMMODROPS": level2_ammoDrops = float.Parse(item.Value.ToString()); break;
                case "LEVEL2_AIDAMAGE": level2_aiDamage = float.Parse(item.Value.ToString()); break;
                case "LEVEL2_AIHEALTHPOINTS": level2_aiHealthPoints = float.Parse(item.Value.ToString()); break;
                case "LEVEL2_HEALTHPACKS": level2_healthPacks = float.Parse(item.Value.ToString()); break;
                case "LEVEL2_PLAYERSPEED": level2_playerSpeed = float.Parse(item.Value.ToString()); break;

                case "LEVEL3_NUMBEROFCLIPS": level3_numberOfClips = float.Parse(item.Value.ToString()); break;
                case "LEVEL3_AMMODROPS": level3_ammoDrops = float.Parse(item.Value.ToString()); break;
                case "LEVEL3_AIDAMAGE": level3_aiDamage = float.Parse(item.Value.ToString()); break;
                case "LEVEL3_AIHEALTHPOINTS": level3_aiHealthPoints = float.Parse(item.Value.ToString()); break;
                case "LEVEL3_HEALTHPACKS": level3_healthPacks = float.Parse(item.Value.ToString()); break;
                case "LEVEL3_PLAYERSPEED": level3_playerSpeed = float.Parse(item.Value.ToString()); break;

                case "LEVEL4_NUMBEROFCLIPS": level4_numberOfClips = float.Parse(item.Value.ToString()); break;
                case "LEVEL4_AMMODROPS": level4_ammoDrops = float.Parse(item.Value.ToString()); break;
                case "LEVEL4_AIDAMAGE": level4_aiDamage = float.Parse(item.Value.ToString()); break;
                case "LEVEL4_AIHEALTHPOINTS": level4_aiHealthPoints = float.Parse(item.Value.ToString()); break;
                case "LEVEL4_HEALTHPACKS": level4_healthPacks = float.Parse(item.Value.ToString()); break;
                case "LEVEL4_PLAYERSPEED": level4_playerSpeed = float.Parse(item.Value.ToString()); break;

                case "LEVEL5_NUMBEROFCLIPS": level5_numberOfClips = float.Parse(item.Value.ToString()); break;
                case "LEVEL5_AMMODROPS": level5_ammoDrops = float.Parse(item.Value.ToString()); break;
                case "LEVEL5_AIDAMAGE": level5_aiDamage = float.Parse(item.Value.ToString()); break;
                case "LEVEL5_AIHEALTHPOINTS": level5_aiHealthPoints = float.Parse(item.Value.ToString()); break;
                case "LEVEL5_HEALTHPACKS": level5_healthPacks = float.Parse(item.Value.ToString()); break;
                case "LEVEL5_PLAYERSPEED": level5_playerSpeed = float.Parse(item.Value.ToString()); break;

                case "LEVEL6_NUMBEROFCLIPS": level6_numberOfClips = float.Parse(item.Value.ToString()); break;
                case "LEVEL6_AMMODROPS": level6_ammoDrops = float.Parse(item.Value.ToString()); break;
                case "LEVEL6_AIDAMAGE": level6_aiDamage = float.Parse(item.Value.ToString()); break;
                case "LEVEL6_AIHEALTHPOINTS": level6_aiHealthPoints = float.Parse(item.Value.ToString()); break;
                case "LEVEL6_HEALTHPACKS": level6_healthPacks = float.Parse(item.Value.ToString()); break;
                case "LEVEL6_PLAYERSPEED": level6_playerSpeed = float.Parse(item.Value.ToString()); break;
            }
        }
    }

    public int GetInvulnerabilityDuration()
    {
        return others_invulnerabilityDuration;
    }

    /// <summary>
    /// Scene names must match exactly, case included. In a menu or any other scene this returns 0.
    /// </summary>
    public float GetNumberOfClips()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_numberOfClips;
            case "Level2": return level2_numberOfClips;
            case "Level3": return level3_numberOfClips;
            case "Level4": return level4_numberOfClips;
            case "Level5": return level5_numberOfClips;
            case "Level6": return level6_numberOfClips;

            default: return 0;
        }
    }

    /// <summary>
    /// Read by LevelBalanceManager as a percentage: 20 turns a pickup's 30 ammo into 36. The 0
    /// returned for an unknown scene leaves the pickup unchanged.
    /// </summary>
    public float GetAmmoDrops()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_ammoDrops;
            case "Level2": return level2_ammoDrops;
            case "Level3": return level3_ammoDrops;
            case "Level4": return level4_ammoDrops;
            case "Level5": return level5_ammoDrops;
            case "Level6": return level6_ammoDrops;

            default: return 0;
        }
    }

    /// <summary>
    /// A negative value lowers damage: -50 halves a weapon's damage of 10 to 5.
    /// </summary>
    public float GetAIDamage()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_aiDamage;
            case "Level2": return level2_aiDamage;
            case "Level3": return level3_aiDamage;
            case "Level4": return level4_aiDamage;
            case "Level5": return level5_aiDamage;
            case "Level6": return level6_aiDamage;

            default: return 0;
        }
    }

    public float GetAIHealthPoints()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_aiHealthPoints;
            case "Level2": return level2_aiHealthPoints;
            case "Level3": return level3_aiHealthPoints;
            case "Level4": return level4_aiHealthPoints;
            case "Level5": return level5_aiHealthPoints;
            case "Level6": return level6_aiHealthPoints;

            default: return 0;
        }
    }

    public float GetHealthPacks()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_healthPacks;
            case "Level2": return level2_healthPacks;
            case "Level3": return level3_healthPacks;
            case "Level4": return level4_healthPacks;
            case "Level5": return level5_healthPacks;
            case "Level6": return level6_healthPacks;

            default: return 0;
        }
    }

    /// <summary>
    /// Applied by LevelBalanceManager to both walk and sprint speed, so the two always change by
    /// the same percentage.
    /// </summary>
    public float GetPlayerSpeed()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_playerSpeed;
            case "Level2": return level2_playerSpeed;
            case "Level3": return level3_playerSpeed;
            case "Level4": return level4_playerSpeed;
            case "Level5": return level5_playerSpeed;
            case "Level6": return level6_playerSpeed;

            default: return 0;
        }
    }
}
