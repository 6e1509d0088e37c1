/*
 * Drives the post-game reward panel. Start reads the stored cube total and derives the medals and
 * coins from it. It then starts a loop that keeps resuming the panel animator until every particle
 * has been hidden. The public methods count up the cube texts, swap the continue button for the
 * store button, run a countdown, and hand the final coins, medals and chest to
 * TransitionSaveSystem. currentReward is the shared index: HideParticles advances it and
 * AutomaticRewards checks it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class TransitionAnimationsManager : MonoBehaviour
{
    [SerializeField] private Animator panelAnimator;
    [SerializeField] private Text generalCurrencyText;

    [Header("Time between rewards")]
    [SerializeField] private float timeForNextReward;

    [Header("Medals")]
    [SerializeField] private Text cubesText;
    [SerializeField] private int medalsDivider;
    [SerializeField] private Text medalsText;
    [SerializeField] private Text containerMedalsText;
    [SerializeField] private int finalMedals;

    [Header("Coins")]
    [SerializeField] private Text secondCubesText;
    [SerializeField] private int coinsMultiplier;
    [SerializeField] private Text coinsText;
    [SerializeField] private Text containerCoinsText;
    [SerializeField] private int finalCoins;

    [Header("Chest")]
    [SerializeField] private string finalChest;

    [Header("Go to store buttons")]
    [SerializeField] private GameObject continueButton;
    [SerializeField] private GameObject openURLButton;

    [Header("Time counter")]
    [SerializeField] private Text timerText;
    [SerializeField] private int secondsToEnd;

    [Header("Particles")]
    [SerializeField] private GameObject[] particles;

    //Current reward variable (used to cap rewards to the particles count)
    int currentReward;
    //Total of cubes collected in the game
    int cubesAmt;

    private void Start()
    {
        //Start with particles and idle animation
        currentReward = 0;
        cubesAmt = int.Parse(PlayerPrefs.GetInt("CubesPickup").ToString());
        // This is integer division, so medalsDivider must not be zero. For example, 47 cubes with
        // a divider of 10 give 4 medals, and with a multiplier of 5 give 235 coins.
        finalMedals = cubesAmt / medalsDivider;
        finalCoins = cubesAmt * coinsMultiplier;
        StartCoroutine("AutomaticRewards");
    }

    //Pause animation
    public void PauseAnimation()
    {
        panelAnimator.speed = 0f;
    }

    //Resume animation
    public void ResumeAnimation()
    {
        panelAnimator.speed = 1f;
    }

    //After the cube has reached the destination diminish the amount of particles
    public void HideParticles()
    {
        // Particles are hidden in array order. Calls must not exceed particles.Length, because
        // currentReward indexes the array directly.
        particles[currentReward].SetActive(false);
        currentReward++;
    }

    //Counter animation
    public void CubesCounter()
    {
        StartCoroutine(CounterAnimation(0));
    }

    //Second counter animation (called from the buttons after the transition)
    public void SecondCubesCounter()
    {
        StartCoroutine(CounterAnimation(1));
    }

    //Open URL to the store
    public void OpenGameURL()
    {
        Analytics.CustomEvent("Transition_Clicked_Store", new Dictionary<string, object>());
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.partnergame");
    }

    public void ChangeButtons()
    {
        continueButton.SetActive(false);
        openURLButton.SetActive(true);
    }

    //Starts counting down until the games ends and there is no possible claim of the rewards
    public void StartCounting()
    {
        StartCoroutine(RemainingTime());
    }

    //Save the finished game
    public void SaveData()
    {
        TransitionSaveSystem.instance.SaveFinishedGame(finalCoins,finalMedals,finalChest);
    }

    private IEnumerator CounterAnimation(int currentText)
    {
        // The full total appears at once, while the per-panel text counts up from zero.
        generalCurrencyText.text = cubesAmt.ToString();
        int cubesCounter = 0;
        // The count rises in 20 equal integer steps, one every 0.01 s, and the remainder is
        // dropped. For example, 47 cubes step by 2 and reach only 40, until the final assignment
        // below writes the exact 47.
        int cubesToSum = cubesAmt / 20;

        int counter = 0;
        while (counter < 20)
        {
            yield return new WaitForSeconds(0.01f);
            cubesCounter += cubesToSum;
            counter++;
            //MainTexts
            if (currentText == 0)
            {
                cubesText.text = cubesCounter.ToString();
            }
            //Second texts
            else
            {
                secondCubesText.text = cubesCounter.ToString();
            }
        }

        //Main texts || Second texts
        if (currentText == 0)
        {
            // Only after counting does each panel reveal its derived reward: panel 0 shows the
            // medals and panel 1 the coins, each copied into its container text.
            cubesText.text = cubesAmt.ToString();
            medalsText.text = finalMedals.ToString();
            containerMedalsText.text = medalsText.text;
        }
        else
        {
            secondCubesText.text = cubesAmt.ToString();
            coinsText.text = finalCoins.ToString();
            containerCoinsText.text = coinsText.text;
        }

    }

    private IEnumerator RemainingTime()
    {
        int counter = secondsToEnd;
        // The integer division happens before Mathf.Floor, and seconds are not zero-padded, so 125
        // seconds shows as 2:5 and the last tick shows 0:0.
        float minutes = Mathf.Floor(secondsToEnd / 60);
        float seconds = Mathf.RoundToInt(secondsToEnd % 60);
        timerText.text = minutes + ":" + seconds;
        while (counter > 0)
        {
            yield return new WaitForSeconds(1f);
            counter -= 1;
            minutes = Mathf.Floor(counter / 60);
            seconds = Mathf.RoundToInt(counter % 60);
            timerText.text = minutes + ":" + seconds;
        }
    }

    private IEnumerator AutomaticRewards()
    {
        // Every timeForNextReward seconds the animator speed is set back to 1. The loop ends once
        // HideParticles has raised currentReward to particles.Length; after that, a paused
        // animator stays paused.
        while (currentReward < particles.Length)
        {
            yield return new WaitForSeconds(timeForNextReward);
            ResumeAnimation();
        }
    }
}
