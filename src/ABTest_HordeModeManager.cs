/*
 * Runs a ten-wave horde mode through coroutines started and stopped by name. Start hides most
 * player buttons and the radar, and two seconds later Counter shows the wave number and a
 * countdown. Counter then starts SpawnController, which starts EnemyCounter and spawns enemies
 * until the wave's total is reached, then starts SpawnObjects. Once no enemies remain,
 * EnemyCounter hands off to WaitForNewWave. That either advances currentWave and restarts Counter,
 * or after the tenth wave ends the game and opens the result screen. OnDisable undoes Start's UI
 * changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Events;
using OffScreenStuff;

public class ABTest_HordeModeManager : MonoBehaviour
{
    [SerializeField] private GameObject hordePanel;
    [Header("Scripts and objects")]
    [SerializeField] private GameObject enemyManagerObject;
    [SerializeField] private GameObject radarPanel;
    [SerializeField] private GameObject uiResultScreen;

    [Header("UI elements")]
    [SerializeField] private Text enemyCounterTxt;
    [SerializeField] private Text waveNumberTxt;
    [SerializeField] private Text endWaveTxt;
    [SerializeField] private Text waveTimerTxt;

    /// <summary>
    /// Start overwrites these from the UIGamePlay found through Locator, so inspector values are
    /// replaced; Start hides most of them and OnDisable shows them again.
    /// </summary>
    public GameObject runButton, staminaButton, jumputton, zoomButton1, zoomButton2, weaponswap1, weaponswap2;

    public UIGamePlay UIMan;
    [Header("Waves")]
    [SerializeField] private Transform[] spawnPoints;
    /// <summary>
    /// wavesSpawnRate and wavesNumberOfTotalEnemies are both indexed by currentWave, which runs
    /// from 0 to 9, so each needs at least ten entries.
    /// </summary>
    [SerializeField] private float[] wavesSpawnRate;
    [SerializeField] private int[] wavesNumberOfTotalEnemies;
    [SerializeField] private float timeToWaitBetweenWaves;

    [Header("Objects")]
    [SerializeField] private Transform[] objectsSpawnPoints;
    [SerializeField] private float objectSpawnRate;
    [SerializeField] private GameObject healthPack;
    [SerializeField] private GameObject[] weaponsList;

    [Header("Wave 1")]
    [SerializeField] private GameObject[] wave1Enemies;

    [Header("Wave 2")]
    [SerializeField] private GameObject[] wave2Enemies;

    [Header("Wave 3")]
    [SerializeField] private GameObject[] wave3Enemies;

    [Header("Wave 4")]
    [SerializeField] private GameObject[] wave4Enemies;

    [Header("Wave 5")]
    [SerializeField] private GameObject[] wave5Enemies;

    [Header("Wave 6")]
    [SerializeField] private GameObject[] wave6Enemies;

    [Header("Wave 7")]
    [SerializeField] private GameObject[] wave7Enemies;

    [Header("Wave 8")]
    [SerializeField] private GameObject[] wave8Enemies;

    [Header("Wave 9")]
    [SerializeField] private GameObject[] wave9Enemies;

    [Header("Wave 10")]
    [SerializeField] private GameObject[] wave10Enemies;

    /// <summary>
    /// Zero-based wave index; labels and analytics add one, so index 9 is shown as wave 10 and is
    /// the last.
    /// </summary>
    private int currentWave;
    /// <summary>
    /// Counts enemies spawned in the current wave, not enemies alive; it is compared with
    /// wavesNumberOfTotalEnemies and reset to 0 when a new wave begins.
    /// </summary>
    private int enemyCounter;

    private EnemyManager enemyManager;
    private BaseEnemy baseEnemy;
    private Animator hordePanelAnim;

    /// <summary>
    /// The level timer grows only while isLevelTimeRunning is set; it stops when the last wave
    /// finishes and is sent in both the completed and the destroy analytics events.
    /// </summary>
    [SerializeField][ReadOnly] private bool isLevelTimeRunning;
    [SerializeField][ReadOnly] private float levelTimer;
    /// <summary>
    /// Recomputed every frame in Update; true only while the enemy manager lists exactly one enemy.
    /// </summary>
    [SerializeField] public bool isSpecialShot;
    private OffScreenIndicator OffScreenScript;
    private void Start()
    {
        currentWave = 0;
        enemyCounter = 0;
        enemyManager = enemyManagerObject.GetComponent<EnemyManager>();
        // The off-screen indicator lookup is skipped for scenes whose name contains "Sniper";
        // SpawnEnemy looks it up again while it is still null.
        if (!SceneManagement.Name.Contains("Sniper"))
        {
            OffScreenScript = FindObjectOfType<OffScreenIndicator>();
        }
        isLevelTimeRunning = true;
        // FindObject is used here because it can return inactive objects; the panel is then
        // activated, and its Animator receives the startWave, finishCounter and finishWave
        // triggers.
        hordePanel = FindObject("horde_wave_panel");
        hordePanelAnim = hordePanel.GetComponent<Animator>();
        hordePanel.SetActive(true);

        radarPanel = GameObject.Find("radar_panel");
        UIMan = Locator.Get<UIGamePlay>();
        runButton = UIMan.runButton;
        staminaButton = UIMan.staminaButton;
        jumputton = UIMan.jumputton;
        weaponswap1 = UIMan.weaponswap1;
        weaponswap2 = UIMan.weaponswap2;
        zoomButton1 = UIMan.zoomButton1;
        zoomButton2 = UIMan.zoomButton2;

        runButton.SetActive(false);
        staminaButton.SetActive(false);
        jumputton.SetActive(false);
        weaponswap1.SetActive(false);
        weaponswap2.SetActive(false);
        zoomButton1.SetActive(false);
        zoomButton2.SetActive(true);

        enemyCounterTxt = FindObject("enemy_counter_text").GetComponent<Text>();
        radarPanel.SetActive(false);

        enemyCounterTxt.text = "0";

        // The two-second delay runs before InitialWait starts the first wave's countdown; the
        // method is called by name.
        Invoke("InitialWait", 2);
    }

    /// <summary>
    /// Scans every Transform from Resources.FindObjectsOfTypeAll, which includes inactive objects,
    /// and returns the first whose name matches exactly, or null when none does. Each call walks
    /// all loaded Transforms, so callers keep the result in fields.
    /// </summary>
    private GameObject FindObject(string name){
        Transform[] objs = Resources.FindObjectsOfTypeAll<Transform>() as Transform[];
        Debug.LogFormat("Number of objects: {0}", objs.Length);
        for (var i = 0; i < objs.Length; i++) {
            if (objs[i].name == name) { 
                Debug.LogFormat("{0} found", name);
                return objs[i].gameObject;
             }
        }
        Debug.LogFormat("{0} not found", name);
        return null;
    }
    void Update(){
      if(isLevelTimeRunning){
        levelTimer+= Time.deltaTime;
      }
      if (enemyManager.Enemies.Length == 1)
      {
          isSpecialShot = true;
      }
      else
      {
          isSpecialShot = false;
      }
    }
    void OnDestroy()
    {

        // Runs whenever this component is destroyed and reports the level as not completed, with
        // the time so far under TimeOnLevel; WaitForNewWave sends its own completed event under
        // TimeToFinishLevel.
        var sceneName = UIInformationManager.Instance.m_LevelText.text;
        string sceneStatusString = "Level" + sceneName + "Not Completed";

        string sceneStatus = sceneStatusString;
        Dictionary<string, object> levelReport = new Dictionary<string, object>();
        levelReport.Add("NumberOfDeaths", AnalyticsManager.Instance.m_NumberOfDeaths);
        levelReport.Add("NumberOfDeathWatches", AnalyticsManager.Instance.m_NumberOfDeathWatches);
        levelReport.Add("NumberOfAmmoWatches", AnalyticsManager.Instance.m_NumberOfAmmoWatches);
        levelReport.Add("TimeOnLevel", levelTimer);

        Analytics.CustomEvent(sceneStatus, levelReport);
    }
    
    void InitialWait()
    {
        Debug.Log("Initial wait");
        StartCoroutine ("Counter");
    }

    void SpawnEnemy(){
        // Picks a prefab for the current wave, places it at a random spawn point, parents it under
        // the enemy manager and sets its follow and listen distances to 1000.
        GameObject newObject = Instantiate(GetCorrectEnemy());
        Vector3 targetPos;

        targetPos = spawnPoints[Random.Range(0, spawnPoints.Length)].position;
        NavMeshAgent agent = newObject.GetComponent<NavMeshAgent>();
        // Warp moves the NavMeshAgent straight onto the chosen point instead of pathing there.
        agent.Warp(targetPos);
        newObject.transform.SetParent(enemyManagerObject.transform);
        baseEnemy = newObject.GetComponent<Enemy>();
        baseEnemy.distance.follow = 1000f;
        baseEnemy.distance.listen = 1000f;

        if (OffScreenScript == null)
        {
            OffScreenScript = FindObjectOfType<OffScreenIndicator>();
        }

        OffScreenScript.AddIndicator(newObject.transform, 0);
        Debug.Log("AddEnemyToOffScreen.......................");
        // The manager re-scans and refreshes its list so the new enemy is included; the label
        // shows that live count, while enemyCounter tracks spawns this wave.
        enemyManager.FindEnemies();
        enemyManager.SetEnemies();
        enemyCounter ++;

        enemyCounterTxt.text = enemyManager.Enemies.Length.ToString();
    }

    private GameObject GetCorrectEnemy(){
        // Maps the zero-based wave to its pool, e.g. currentWave 3 draws from wave4Enemies; any
        // value outside 0 to 9 falls back to the wave 1 pool.
        switch(currentWave){
            case 0:
                return wave1Enemies[ Random.Range(0, wave1Enemies.Length) ];

            case 1:
                return wave2Enemies[Random.Range(0, wave2Enemies.Length)];

            case 2:
                return wave3Enemies[Random.Range(0, wave3Enemies.Length)];

            case 3:
                return wave4Enemies[Random.Range(0, wave4Enemies.Length)];

            case 4:
                return wave5Enemies[Random.Range(0, wave5Enemies.Length)];

            case 5:
                return wave6Enemies[Random.Range(0, wave6Enemies.Length)];

            case 6:
                return wave7Enemies[Random.Range(0, wave7Enemies.Length)];

            case 7:
                return wave8Enemies[Random.Range(0, wave8Enemies.Length)];

            case 8:
                return wave9Enemies[Random.Range(0, wave9Enemies.Length)];

            case 9:
                return wave10Enemies[Random.Range(0, wave10Enemies.Length)];

            default:
                return wave1Enemies[Random.Range(0, wave1Enemies.Length)];
        }
    }

    /// <summary>
    /// Polls once a second after a three-second pause; the first time the manager reports zero
    /// enemies, it starts WaitForNewWave and stops itself.
    /// </summary>
    IEnumerator EnemyCounter() {
        // Let's wait to the enemies spawn
        yield return new WaitForSeconds(3f);

        while(true) {
            yield return new WaitForSeconds(1f);
            enemyManager.FindEnemies();
            enemyCounterTxt.text = enemyManager.Enemies.Length.ToString();

            if(enemyManager.Enemies.Length == 0){
                StartCoroutine("WaitForNewWave");
                StopCoroutine("EnemyCounter");
            }
        }
    }

    IEnumerator SpawnController(){
        StartCoroutine("EnemyCounter");
        while(true){
            // Each loop waits the current wave's spawn rate before acting. With a rate of 2 and a
            // total of 5, one enemy spawns every two seconds; on the sixth tick, at about twelve
            // seconds, pickups start and this loop stops.
            yield return new WaitForSeconds(wavesSpawnRate[currentWave]);
            Debug.Log("CURRENT WAVE " + currentWave);
            if(enemyCounter < wavesNumberOfTotalEnemies[currentWave]){
                SpawnEnemy();
            }

            else{
                Debug.Log("The wave has finished spawning");
                // Stopping SpawnObjects before starting it keeps a single pickup loop running
                // across waves.
                StopCoroutine("SpawnObjects");
                StartCoroutine("SpawnObjects");
                StopCoroutine("SpawnController");
            }
        }
    }

    IEnumerator WaitForNewWave(){
        // Plays the end-of-wave animation and, after a short pause, labels the wave just finished,
        // e.g. currentWave 0 shows "End of wave 1".
        hordePanelAnim.SetTrigger("finishWave");
        yield return new WaitForSeconds(0.3f);
        if (endWaveTxt == null){
          endWaveTxt = FindObject("end_wave_text").GetComponent<Text>();
        }
        endWaveTxt.text = "End of wave " + (currentWave+1);
        yield return new WaitForSeconds(timeToWaitBetweenWaves);
        // Indexes 0 to 8 move on to the next wave, and index 9 ends the game. Analytics report the
        // finished wave before the increment, e.g. finishing index 0 calls WaveEnded(1) and then
        // sets waves to 2.
        if(currentWave < 9 ){
            if (FindObjectOfType<LevelAnalytics>())
            {
                FindObjectOfType<LevelAnalytics>().WaveEnded(currentWave + 1);
            }
            currentWave++;
            if (FindObjectOfType<LevelAnalytics>())
            {
                FindObjectOfType<LevelAnalytics>().waves = currentWave + 1;
            }
            // Resetting enemyCounter before Counter restarts lets SpawnController count the new
            // wave's spawns from zero.
            enemyCounter = 0;
            Debug.Log("The new wave has begunnnnn");
            StartCoroutine("Counter");
            StopCoroutine("WaitForNewWave");
        }
        else{
            Debug.Log("The game has finished");
            // Final branch: freezes the level timer, stops the remaining loops by name, notifies
            // the event recorder and sends the completed event with TimeToFinishLevel.
            isLevelTimeRunning = false;
            StopCoroutine("SpawnObjects");
            StopCoroutine("SpawnController");
            StopCoroutine("EnemyCounter");
            if(ABTest_HordeModeEventRecorder.instance != null){
                ABTest_HordeModeEventRecorder.instance.HordeModeFinished();
            }
            var sceneName = UIInformationManager.Instance.m_LevelText.text;
            string sceneStatusString = "Level" + sceneName + "Completed";

            string sceneStatus = sceneStatusString;
            Dictionary<string, object> levelReport = new Dictionary<string, object>();

            levelReport.Add("NumberOfDeaths", AnalyticsManager.Instance.m_NumberOfDeaths);
            levelReport.Add("NumberOfDeathWatches", AnalyticsManager.Instance.m_NumberOfDeathWatches);
            levelReport.Add("NumberOfAmmoWatches", AnalyticsManager.Instance.m_NumberOfAmmoWatches);
            levelReport.Add("TimeToFinishLevel", levelTimer);

            Analytics.CustomEvent(sceneStatus, levelReport);
            // Setting levelcomplete here is what lets StartResultScreen open the result screen
            // after the three-second wait.
            if (Locator.Get<PointSystemManager>())
                Locator.Get<PointSystemManager>().levelcomplete = true;
            StartCoroutine("OpenResultScreen");
            StopCoroutine("WaitForNewWave");
            if (FindObjectOfType<LevelAnalytics>())
            {
                FindObjectOfType<LevelAnalytics>().isLevelfinished = true;
                FindObjectOfType<LevelAnalytics>().LevelEnded();
                FindObjectOfType<LevelAnalytics>().SendAnalytics();
            }
        }
    }

    IEnumerator OpenResultScreen(){
        // We could wait for some time, to let the players see their past performance

        yield return new WaitForRealSeconds(3f);

        // Then we can present the result screen
        StartResultScreen();
    }
    private void StartResultScreen(){
      PointSystemManager pointSystemManager = Locator.Get<PointSystemManager>();
      if (pointSystemManager)
          pointSystemManager.levelEndTriggered = true;

      if (pointSystemManager && pointSystemManager.levelcomplete)
      {
          // Set end of level bonuses.
          pointSystemManager.SetTimeBonusPoints();

          // Show Screen.
          ResultScreenController resultScreenController = Locator.Get<ResultScreenController>();
          if (resultScreenController)
          {
              resultScreenController.Open();
              pointSystemManager.levelcomplete = false; // Temporary protection to prevent multiple result screens.
          }
      }
    }

    /// <summary>
    /// Every objectSpawnRate seconds this picks 0, 1 or 2 with equal chance: nothing, a health
    /// pack, or a random weapon from weaponsList. The item goes to a random object spawn point
    /// shifted along x by 0 to 5.5, e.g. a point at x 10 gives x between 10 and 15.5. It runs until
    /// stopped by name.
    /// </summary>
    IEnumerator SpawnObjects(){
        while(true){
            yield return new WaitForSeconds(objectSpawnRate);
            switch(Random.Range(0, 3)){
                case 0:
                    break;

                case 1:
                    GameObject healthPackHelper = Instantiate(healthPack);
                    Vector3 healthPackPosition = objectsSpawnPoints[Random.Range(0, objectsSpawnPoints.Length)].position;
                    healthPackHelper.transform.position = new Vector3(healthPackPosition.x + Random.Range(0f, 5.5f), healthPackPosition.y, healthPackPosition.z);
                    break;

                case 2:
                    GameObject weaponHelper = Instantiate(weaponsList[Random.Range(0, weaponsList.Length)]);
                    Vector3 weaponPosition = objectsSpawnPoints[Random.Range(0, objectsSpawnPoints.Length)].position;
                    weaponHelper.transform.position = new Vector3(weaponPosition.x + Random.Range(0f, 5.5f), weaponPosition.y, weaponPosition.z);
                    break;
            }
        }
    }

    IEnumerator Counter(){
        // Triggers the start animation, shows the one-based wave number and reports the wave
        // start. After half a second it shows 3, 2, 1, 0 at one-second steps, about four and a
        // half seconds in all, before spawning begins.
        hordePanelAnim.SetTrigger("startWave");
        if (waveNumberTxt == null){
            waveNumberTxt = FindObject("wave_number_text").GetComponent<Text>();
        }
        waveNumberTxt.text = (currentWave+1).ToString();
        if (FindObjectOfType<LevelAnalytics>())
        {
            FindObjectOfType<LevelAnalytics>().WaveStarted(currentWave + 1);
        }
        yield return new WaitForSeconds(0.5f);
        if (waveTimerTxt == null){
            waveTimerTxt = FindObject("wave_timer_text").GetComponent<Text>();
        }
        int counter = 3;
        while(counter>=0){
            waveTimerTxt.text = counter.ToString();
            yield return new WaitForSeconds(1);
            counter --;
        }
        hordePanelAnim.SetTrigger("finishCounter");
        // SpawnController starts only after the countdown, and it in turn starts EnemyCounter, so
        // each wave's enemy polling begins together with its spawning.
        StartCoroutine ("SpawnController");
        if(ABTest_HordeModeEventRecorder.instance != null){
            ABTest_HordeModeEventRecorder.instance.EnterWave(currentWave+1);
        }
    }

    /// <summary>
    /// Reverses Start's UI changes: hides the horde panel if present, shows the radar and player
    /// buttons, and swaps which zoom button is visible.
    /// </summary>
    public void OnDisable(){
        if(hordePanel){
            hordePanel.SetActive(false);
        }
        radarPanel.SetActive(true);
        //Activate player scrings & elements
        runButton.SetActive(true);
        staminaButton.SetActive(true);
        jumputton.SetActive(true);
        weaponswap1.SetActive(true);
        weaponswap2.SetActive(true);
        zoomButton1.SetActive(true);
        zoomButton2.SetActive(false);
    }
}
