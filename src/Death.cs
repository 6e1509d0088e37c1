/*
 * Kill volume: enemies entering it are told to die, and the player entering it starts the falling
 * save-life flow and shows the save-me popup.
 */
using UnityEngine;

public class Death : MonoBehaviour
{
    UIManager UI;
    public float damage;
    CharacterDamage NPCDamage;
    public string methodName = "Damage";

    int numberOfDeaths;
    private FPSPlayer player;

    void Start()
    {
        UI = Locator.Get<UIManager>();
        player = Locator.Get<FPSPlayer>();
    }

    public void OnTriggerEnter(Collider o)
    {
        if (o.CompareTag("Enemy"))
        {
            // DontRequireReceiver lets enemies without a Die handler take the message without an
            // error.
            o.SendMessage("Die", SendMessageOptions.DontRequireReceiver);
        }

        // Player and UI are looked up once in Start; if either was missing then, player entries
        // are ignored.
        if (o.CompareTag("Player") && player && UI)
        {
            UI.m_SaveLifeButton.FallingDown();
            UI.saveMe.gameObject.SetActive(true);
            Debug.LogFormat(o, "<color=blue> Save popup actived it due to falling </color>");
        }
    }
}
