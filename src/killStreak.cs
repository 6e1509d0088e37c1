/*
 * Tracks a kill streak and shows announcements on the UIManager's killStreakText. Other code
 * raises enemiesKilled. The first kill starts a repeating StreakTimer that shows the message
 * matching the current count once and decrements countdown. When countdown reaches zero, or the
 * player's hit points fall below zero while the timer runs, all flags, the kill count and the
 * countdown reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class killstreak : MonoBehaviour {
    public int countdown;
    public int enemiesKilled;
    public int killTimer = 5;
    public GameObject killStreakText;
    public FPSPlayer player;
    public float hitpoints;
    UIManager managerUI;
    /// <summary>
    /// Each flag stops its message from showing twice in one streak. All flags are cleared when a
    /// streak ends.
    /// </summary>
    private bool doublekill = false;
    private bool triplekill = false;
    private bool multikill = false;
    private bool killingMachine = false;
    private bool carnagekill = false;
    private bool godlike = false;
    private bool impossible = false;

    void Start ()
    {
        player = Locator.Get<FPSPlayer>();
        countdown = killTimer;
        managerUI = Locator.Get<UIManager>();
        killStreakText = managerUI.killStreakText;
    }
	
	// Update is called once per frame
	void Update ()
    {
        hitpoints = player.hitPoints;

        // Player death during a running streak clears the flags, the kill count and the countdown.
        if (IsInvoking("StreakTimer") && hitpoints < 0)
        {
            doublekill = false;
            triplekill = false;
            multikill = false;
            killingMachine = false;
            carnagekill = false;
            godlike = false;
            impossible = false;
            enemiesKilled = 0;
            countdown = killTimer;
        }

        // A streak starts only at exactly one kill with no timer already running.
        if ((!IsInvoking("StreakTimer")) && enemiesKilled == 1)
        {
            // Delay and interval are read once here. With killTimer 5, StreakTimer runs 5, 10, 15
            // seconds and so on after the first kill.
            InvokeRepeating("StreakTimer", countdown, countdown);
        }
    }
    void StreakTimer()
    {
        // Each tick shows only the message for the count at that moment. A count passed over
        // between two ticks, such as going from one to three kills, never shows its own message.
        if (countdown > 0)
        {
            if (enemiesKilled == 2 && doublekill == false)
            {
                killStreakText.SetActive(true);
                killStreakText.GetComponent<Text>().text = "double kill!";
                doublekill = true;
            }
            if (enemiesKilled == 3 && triplekill == false)
            {
                if (killStreakText.gameObject == enabled)
                {
                    killStreakText.SetActive(false);
                }

                killStreakText.SetActive(true);
                killStreakText.GetComponent<Text>().text = "triple kill!";
                triplekill = true;
            }
            if (enemiesKilled == 4 && multikill == false)
            {
                if (killStreakText.gameObject == enabled)
                {
                    killStreakText.SetActive(false);
                }

                killStreakText.SetActive(true);
                killStreakText.GetComponent<Text>().text = "multi kill!";
                multikill = true;
            }
            if (enemiesKilled == 5 && killingMachine == false)
            {
                if (killStreakText.gameObject == enabled)
                {
                    killStreakText.SetActive(false);
                }

                killStreakText.SetActive(true);
                killStreakText.GetComponent<Text>().text = "kill Machine!";
                killingMachine = true;
            }
            if (enemiesKilled == 6 && carnagekill == false)
            {
                if (killStreakText.gameObject == enabled)
                {
                    killStreakText.SetActive(false);
                }

                killStreakText.SetActive(true);
                killStreakText.GetComponent<Text>().text = "carnage";
                carnagekill = true;
            }
            if (enemiesKilled == 7 && godlike == false)
            {
                if (killStreakText.gameObject == enabled)
                {
                    killStreakText.SetActive(false);
                }

                killStreakText.SetActive(true);
                killStreakText.GetComponent<Text>().text = "godlike!";
                godlike = true;
            }
            // Every count above seven shares one message, shown once per streak.
            if (enemiesKilled > 7 && impossible == false)
            {
                if (killStreakText.gameObject == enabled)
                {
                    killStreakText.SetActive(false);
                }

                killStreakText.SetActive(true);
                killStreakText.GetComponent<Text>().text = "impossible!";
                impossible = true;
            }
        }

        // Decrement, then test. With killTimer 5 the streak ends on the fifth tick, about 25
        // seconds after the first kill.
        if ((countdown -= 1) == 0)
        {
            CancelInvoke("StreakTimer");
            doublekill = false;
            triplekill = false;
            multikill = false;
            killingMachine = false;
            carnagekill = false;
            godlike = false;
            impossible = false;
            enemiesKilled = 0;
            countdown = killTimer;
        }
    }
}
