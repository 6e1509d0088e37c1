/*
 * Runs the in-game tutorial as a timed state machine with the stages Look, Movement, Pickup, Shoot
 * and Finished. Start hides most HUD elements and the OriginalDeactivate objects. Update waits for
 * the loader to close, then advances a capped timer; once the timer reaches 3 seconds, it runs the
 * handler for the current stage. Each handler shows the next hint and calls NextStage when its
 * condition is met, and killing every listed enemy jumps straight to Finished. ForceEndTutorial,
 * called on disable, skip and completion, restores the HUD, hides all hints and sets the stage to
 * Finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class TutorialManager : MonoBehaviour
{
    public GameObject[] OriginalDeactivate;

    public FPSPlayer player;
    public Stats[] enemies;


    public GameObject TutorialCanvas;
    public GameObject TutorialGun;
    public TextOrImageFader LookTutorial;
    public TextOrImageFader MovementTutorial;
    public GameObject []GrabWeaponTutorial;
    public GameObject []ShootTutorial;
    public Image EndTutorialObj;

    public enum TutorialStage
    {
        Look,
        Movement,
        Pickup,
        Shoot,
        Finished
    }

    TutorialStage stage = TutorialStage.Look;

    Vector3 originalrot;
    Vector3 originalpos;

    float fTimer;
    bool bSavedRotation;

    [HideInInspector]
    public bool finished;
    bool bFlag1; //movement tutorial flag

    UIManager UI;
    UIGamePlay gameplay;
    UIInformationManager infomngr;

    bool enter = true;
    bool skipped;

    private void Awake()
    {
        // Registration happens in Awake, which runs before any Start, so other components can look
        // this instance up from their own Start.
        Locator.Add<TutorialManager>(this, true);
    }

    private void Start()
    {
        UI = Locator.Get<UIManager>();
        gameplay = Locator.Get<UIGamePlay>();
        player = Locator.Get<FPSPlayer>();
        infomngr = UIInformationManager.Instance;

        gameplay.cubePanel.SetActive(false);
        gameplay.pauseButtonGameObject.SetActive(false);
        gameplay.crosshairs.gameObject.SetActive(false);

        finished = Data.FinishedTutorial();
        // When the tutorial was finished before, this start is reported as a replay.
        if (finished)
        {
            Analytics.CustomEvent("ReplayingTutorial", new Dictionary<string, object>());
        }
        else 
            Analytics.CustomEvent("TutorialStarted", new Dictionary<string, object>());

        LookTutorial.gameObject.SetActive(true);
        for (int i = 0; i < OriginalDeactivate.Length; i++)
            OriginalDeactivate[i].SetActive(false);

        gameplay.joystick.gameObject.SetActive(false);
        gameplay.firePanel.gameObject.SetActive(false);

        infomngr.m_LevelText.transform.parent.gameObject.SetActive(false);
        infomngr.m_EnemyText.transform.parent.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        // gameplay is assigned in Start, so this check covers a disable that happens before Start
        // has run.
        if (gameplay)
        {
            gameplay.crosshairs.gameObject.SetActive(true);
            gameplay.cubePanel.SetActive(true);
        }
        for (int i = 0; i < OriginalDeactivate.Length; i++) OriginalDeactivate[i].SetActive(true);

        ForceEndTutorial();
    }

    /// <summary>
    /// Null or destroyed entries count as dead, as does any health of zero or less. An empty
    /// enemies array therefore counts as all dead immediately.
    /// </summary>
    bool EnemiesDied()
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            if (null != enemies[i] && 0.0f < enemies[i].Health)
            {
                return false;
            }
        }
        return true;
    }

    void Update()
    {
        // While the loader is showing, the method returns before the timer advances, so the
        // tutorial clock only starts after loading.
        if (UI && UI.Loader)
        {
            if (UI.Loader.gameObject.activeSelf)
                return;
            gameplay.gameObject.SetActive(true);
            TutorialCanvas.SetActive(true);

            infomngr.SkipTutorialButton.SetActive(true);
        }

        fTimer = Mathf.Min(fTimer + Time.deltaTime, 3.5f); //capping timer so it doesnt go to infinity if waiting

        // The reference rotation is captured once, 2 seconds in, and never refreshed; the Look
        // check compares against the view at that moment.
        if (fTimer >= 2.0f && !bSavedRotation)
        {
            bSavedRotation = true;
            originalrot = player.transform.rotation.eulerAngles;
        }

        // The 3-second gate is skipped for Finished, so its handler runs right after a forced end
        // or the last kill. NextStage resets fTimer, giving each later stage its own 3-second
        // delay before its check runs.
        if (fTimer >= 3.0f || stage == TutorialStage.Finished)
        {
            StateMachine();
        }
    }

    void StateMachine()
    {
        switch (stage)
        {
            case TutorialStage.Look: State_Look(); break;
            case TutorialStage.Movement: State_Move(); break;
            case TutorialStage.Pickup: State_Pickup(); break;
            case TutorialStage.Shoot: State_Shoot(); break;
            case TutorialStage.Finished: State_Finished(); break;
        }
    }

    void State_Look()
    {
        // This passes when the yaw differs from the saved value by more than 10 degrees, or the
        // main camera's pitch differs by more than 1.5 degrees.
        if ((Mathf.Abs(player.transform.rotation.eulerAngles.y - originalrot.y) > 10.0f ||
            Mathf.Abs(Camera.main.transform.rotation.eulerAngles.x - originalrot.x) > 1.5f) &&
            !LookTutorial.bFadingOut)
        {
            LookTutorial.FadeOut();
        }
        else if (LookTutorial.bFadingOut && !LookTutorial.gameObject.activeSelf)
        {
            // This runs on a later frame, once the fader is fading out and its object has gone
            // inactive.
            gameplay.joystick.gameObject.SetActive(true);
            gameplay.joystick.SetColor(Color.red);

            bFlag1 = false; //reset flag for next stage

            MovementTutorial.gameObject.SetActive(true);
            originalpos = player.transform.position;

            NextStage();
        }
        if (EnemiesDied())
        {
            EndTutorialObj.gameObject.SetActive(true);
            stage = TutorialStage.Finished;
        }

    }

    void State_Move()
    {
        // A squared distance over 10 means the player is more than about 3.16 units from the
        // position saved when Movement began.
        if (!bFlag1 && Vector3.SqrMagnitude(player.transform.position - originalpos) > 10.0f)
        {
            bFlag1 = true;
        }
        // bFlag1 latches, so the fade still starts even if the player walks back.
        if (bFlag1 && !MovementTutorial.bFadingOut)
        {
            MovementTutorial.FadeOut();
        }
        else if (MovementTutorial.bFadingOut && !MovementTutorial.gameObject.activeSelf)
        {
            bFlag1 = false; //reset flag for next stage

            gameplay.joystick.SetColor(Color.white);

            for (int i = 0; i < GrabWeaponTutorial.Length; i++)
            {
                GrabWeaponTutorial[i].SetActive(true);
            }

            NextStage();
        }

        if (EnemiesDied())
        {
            EndTutorialObj.gameObject.SetActive(true);
            stage = TutorialStage.Finished;
        }

    }

    void State_Pickup()
    {
        // The stage ends once player.WeaponBehaviorComponent reports a bulletsPerClip above 1.
        if (player.WeaponBehaviorComponent.bulletsPerClip > 1)
        {
            for (int i = 0; i < GrabWeaponTutorial.Length; i++)
            {
                if (GrabWeaponTutorial[i])
                    GrabWeaponTutorial[i].SetActive(false);
            }

            if (TutorialGun)
                Destroy(TutorialGun);


            gameplay.firePanel.gameObject.SetActive(true);
            gameplay.fireButtonImage.color = Color.red;
            for (int i = 0; i < ShootTutorial.Length; i++)
            {
                if (ShootTutorial[i])
                    ShootTutorial[i].SetActive(true);
            }

            gameplay.crosshairs.gameObject.SetActive(true);

            NextStage();
        }
        if (EnemiesDied())
        {
            EndTutorialObj.gameObject.SetActive(true);
            stage = TutorialStage.Finished;
        }
    }

    void State_Shoot()
    {
        if (EnemiesDied())
        {
            for (int i = 0; i < ShootTutorial.Length; i++)
            {
                if (ShootTutorial[i])
                    ShootTutorial[i].SetActive(false);
            }

            // Resetting fTimer does not delay Finished, because Update runs that stage without the
            // timer gate.
            fTimer = 0;
            gameplay.fireButtonImage.color = Color.white;

            stage = TutorialStage.Finished;
        }
    }

    void State_Finished()
    {
        // enter makes this body run only once, so later frames do nothing. The end screen is shown
        // only when the tutorial was not skipped.
        if (enter)
        {
            infomngr.SkipTutorialButton.SetActive(false);
            finished = true;
            Data.FinishedTutorial(true);
            if (!skipped)
            {
                EndTutorialObj.gameObject.SetActive(true);
            }
            enter = false;
        }
    }

    void NextStage()
    {
        // Relies on the enum's declaration order to step from Look to Movement, Pickup, Shoot and
        // then Finished.
        stage = stage + 1;
        fTimer = 0;
    }

    public void ForceEndTutorial()
    {
        if (gameplay)
        {
            gameplay.joystick.gameObject.SetActive(true);
            gameplay.joystick.SetColor(Color.white);
            gameplay.firePanel.SetActive(true);
            gameplay.fireButtonImage.color = Color.white;
            gameplay.pauseButtonGameObject.SetActive(true);
        }
        if (infomngr)
        {
            infomngr.m_LevelText.transform.parent.gameObject.SetActive(true);
            infomngr.m_EnemyText.transform.parent.gameObject.SetActive(true);
        }
        if (LookTutorial)
            LookTutorial.gameObject.SetActive(false);
        if (MovementTutorial)
            MovementTutorial.gameObject.SetActive(false);


        for (int i = 0; i < GrabWeaponTutorial.Length; i++)
        {
            if (GrabWeaponTutorial[i])
                GrabWeaponTutorial[i].SetActive(false);
        }

        for (int i = 0; i < ShootTutorial.Length; i++)
        {
            if (ShootTutorial[i])
                ShootTutorial[i].SetActive(false);
        }
        // Sets Data's replay flag. Setting fTimer to 4 puts it above the 3-second gate.
        Data.ReplayingTutorial(true);
        fTimer = 4;
        stage = TutorialStage.Finished;
    }

    public void FinishedTutorial()
    {
        Analytics.CustomEvent("TutorialFinished", new Dictionary<string, object>());
        // The flag is read before ForceEndTutorial sets it to true. Menu is loaded only when the
        // tutorial was unfinished and the flag was already set; for example, a first run with both
        // false goes to LevelSelect.
        bool replaying = Data.ReplayingTutorial();
        ForceEndTutorial();
        UIManager.LoadScene((finished || !replaying) ? "LevelSelect" : "Menu");
    }

    public void Skip()
    {
        Analytics.CustomEvent("TutorialSkipped", new Dictionary<string, object>());
        skipped = true;
        // Uses the same scene choice as FinishedTutorial; setting skipped also keeps the end
        // screen hidden if State_Finished runs.
        bool replaying = Data.ReplayingTutorial();
        ForceEndTutorial();
        UIManager.LoadScene((finished || !replaying) ? "LevelSelect" : "Menu");
    }

    public void SkipWithBackButton()
    {
        Analytics.CustomEvent("TutorialSkipped", new Dictionary<string, object>());
        skipped = true;
        ForceEndTutorial();
    }
}
