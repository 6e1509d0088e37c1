/*
 * Refills the active weapon's ammo when the reward button is pressed. Unless the player owns
 * no-ads or the ammo purchase, it first plays a rewarded ad and counts it in analytics and in the
 * UI ad count. The refill is applied right after the ad request, not from the ad callbacks, which
 * do nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Manages the reward buttons for the specialmenu menu. 
/// </summary>
public class EarnAmmoScript : MonoBehaviour, AdStatusCallback
{
    private LaunchController launchController;
    public GameObject m_WeaponList;
    [SerializeField] private GameObject watchVideoText;
    private UIManager UI;
    public Weapon m_WeaponToReward;
    [SerializeField] private Text earnAmmoText;
    IronSourceAdManager adManager;

    // Use this for initialization
    void Start()
    {
        adManager = FindObjectOfType<IronSourceAdManager>();
        UI = Locator.Get<UIManager>();
    }

    /// <summary>
    /// Rewards the ammo to the weapon if button pressed. 
    /// </summary>
    public void RewardAmmo()
    {
        // The locator lookup falls back to a scene search; the children of the weapons object are
        // the weapons themselves.
        PlayerWeapons playerweapons = Locator.Get<PlayerWeapons>();
        if (null == playerweapons)
        {
            playerweapons = FindObjectOfType<PlayerWeapons>();
        }

        m_WeaponList = playerweapons.gameObject;
        if (!launchController)
        {
            launchController = Locator.Get<LaunchController>();
        }
        if (!launchController.IAPAmmo && !launchController.NoAds)
        {
            AnalyticsManager.Instance.IncrementAmmoWatches();
            AnalyticsManager.Instance.SendOffAmmoVideos();
        }

        // Every ad here counts as ammoAds. The scene name then adds it to level ads (name has
        // Level but not Sniper) or to wave ads (name has Sniper).
        if (!launchController.NoAds && !launchController.IAPAmmo)
        {

            adManager.ShowRewardedAd(this);

            if (FindObjectOfType<LevelAnalytics>())
            {
                FindObjectOfType<LevelAnalytics>().ammoAds++;
                if (SceneManagement.Name.Contains("Level") && !SceneManagement.Name.Contains("Sniper"))
                {
                    FindObjectOfType<LevelAnalytics>().ammoAdsLevel++;
                }
                else
                if (SceneManagement.Name.Contains("Sniper"))
                {
                    FindObjectOfType<LevelAnalytics>().ammoAdsWave++;
                }
            }
            UI.AdsCount++;
        }

        // If several children are active, the last one wins; if none is, the weapon from a
        // previous press is reused.
        for (int i = 0; i < m_WeaponList.transform.childCount; i++)
        {
            if (m_WeaponList.transform.GetChild(i).gameObject.activeSelf)
            {
                m_WeaponToReward = m_WeaponList.transform.GetChild(i).GetComponent<Weapon>();
            }
        }

        // A weapon with a one-round clip always gets 4 ammo.
        if (m_WeaponToReward.bulletsPerClip == 1)
        {
            m_WeaponToReward.ammo = 4;
        }
        else
        {
            if (BalanceCentral.instance != null)
            {
                // Example: 30 bullets per clip and 3 clips give 30 + 3 * 0.3 = 30.9, truncated to
                // 30.
                m_WeaponToReward.ammo = (int)(m_WeaponToReward.bulletsPerClip + BalanceCentral.instance.GetNumberOfClips() * (m_WeaponToReward.bulletsPerClip / 100.0f));
            }
            else
            {
                // Without BalanceCentral, the reward is one clip.
                m_WeaponToReward.ammo = m_WeaponToReward.bulletsPerClip;
            }
        }
    }

    public void onVideoAdWatched(VideoResult result)
    {
    }

    public void onVideoFailed()
    {
    }
}
