/*
 * Hides the Lens object while the FPSPlayer from Locator is zoomed and shows it otherwise, checked
 * every frame.
 */
using UnityEngine;

public class deactivateLens : MonoBehaviour {
    public GameObject Lens;
    private FPSPlayer player;


    void Start ()
    {
        player = Locator.Get<FPSPlayer>();
    }

    void Update ()
    {
        if (player.zoomed == true)
        {
            Lens.SetActive(false);
        }
        else
        {
            Lens.SetActive(true);
        }
    }
}
