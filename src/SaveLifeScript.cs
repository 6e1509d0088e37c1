using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SaveLifeScript : MonoBehaviour, AdStatusCallback
{
	FPSPlayer player;
	bool m_SafeGuard;

	[SerializeField]
	UIManager UI;
	
	public bool m_FellDown = false;
	[Range(0,20)]
	public int invulnerabilityShieldDuration = 3;

	[SerializeField]
	Text saveText;

	LaunchController launchController;
	IronSourceAdManager adManager;
	
	// Use this for initialization
	void Start ()
	{
		adManager = FindObjectOfType<IronSourceAdManager> ();
		UI = Locator.Get<UIManager>();
		launchController = Locator.Get<LaunchController> ();

		if(launchController)
		{
			if(launchController.NoAds || launchController.IAPLife)
				saveText.text="Continue for free!";
		}

		if(BalanceCentral.instance != null)
			invulnerabilityShieldDuration = BalanceCentral.instance.GetInvulnerabilityDuration();
	}
	
	void OnEnable()
	{
		player = Locator.Get<FPSPlayer>();
		m_SafeGuard = false;
		this.StartCoroutine (this.SafeGuard ());
		if(launchController)
		{
			if(launchController.NoAds || launchController.IAPLife)
				saveText.text="Continue for free!";
		}
	}
	
	public void SaveLife()
	{
		if(m_SafeGuard)
		{
			if(!launchController.IAPLife && !launchController.NoAds)
			{
				AnalyticsManager.Instance.IncrementDeathWatches();
				AnalyticsManager.Instance.SendOffDeathVideos();
			}


			if(m_FellDown)
			{
				player.ReturnToStart();
				m_FellDown=false;
			}
			player.ReenableCamera ();
			player.HealPlayer(100f-player.hitPoints);
			if(invulnerabilityShieldDuration>0)
				player.setInvencibilityTimer(invulnerabilityShieldDuration);

			if(!launchController)
			{
				launchController = Locator.Get<LaunchController>();
			}

#if !UNITY_EDITOR

			if(launchController && !launchController.NoAds && !launchController.IAPLife)
			{
				
				
				adManager.ShowRewardedAd(this);

				if(FindObjectOfType<LevelAnalytics>())
				{
					FindObjectOfType<LevelAnalytics>().deathAds++;
					if(SceneManagement.Name.Contains("Level") && !SceneManagement.Name.Contains("Sniper"))
					{
						FindObjectOfType<LevelAnalytics>().deathAdsLevel++;
					}
					else if(SceneManagement.Name.Contains("Sniper"))
					{
						FindObjectOfType<LevelAnalytics>().deathAdsWave++;
					}
				}
			}

#endif
			UI.AdsCount++;
			this.gameObject.SetActive(false);
			Time.timeScale = 1;
		}
	}
	
	public void DontSave()
	{
		if(m_SafeGuard)
		{
			Time.timeScale=1;
			
			UI.SetInvulnerabilityPanelStatus(false);
			KillPlayer();
			this.gameObject.SetActive (false);
		}
	}
	
	void KillPlayer()
	{		
		player.SendMessage ("Die", SendMessageOptions.DontRequireReceiver);
		PowerUp.NoPowerUp();

		if(PowerUp.GetNoPowerUp())
		{
			PowerUp.PlayerDied();
			SceneManagement.Load("LevelSelect");
		}
		else
		{
			PowerUp.Reset();
			SceneManagement.Load(SceneManagement.Index);
		}
	}
	
	IEnumerator SafeGuard()
	{
		float start = Time.realtimeSinceStartup;
		while ( Time.realtimeSinceStartup < start+1f)
		{
			yield return null;
		}
		m_SafeGuard = true;



	}
	
	public void FallingDown()
	{
		m_FellDown=true;
	}


	public void onVideoAdWatched(VideoResult result)
	{
		
	}

	public void onVideoFailed()
	{
		
	}
}
