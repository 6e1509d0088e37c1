/*
 * Keeps four power-up flags in static fields saved to PlayerPrefs, picks an unowned power-up at
 * random by weight, and runs the start-of-level offer with immediate-mode GUI buttons.
 * OfferStartPowerUp draws with GUI.Button, so it must be called from OnGUI, and it is called again
 * on every GUI pass. The static fields powerUpChosen, buttonPressed and congratsStartTime carry
 * the offer's progress from one call to the next. Offers stay hidden until WaitedForPlay has been
 * called. A flag value of 1 means the power-up is held.
 */
using UnityEngine;

public static class PowerUp
{
	public static class Probability
	{
		public static float bullet = 20f;
		public static float bulletRIP = 10f;
		public static float armor = 20f;
		public static float speed = 20f;
		public static float none = 30f;
	}
	/// <summary>
	/// Every check compares against 1, so any other stored value counts as not held.
	/// </summary>
	public static int bullet ;
	public static int bulletRIP;
	public static int armor ;
	public static int speed ;
	public static bool buttonPressed = false;
	static bool powerUpChosen = false;
	static float congratsStartTime=0;
	static bool m_PlayerDied;
	static bool m_NoPowerUp;
	static bool m_WaitedForPlay;
	static PowerUpManager powerUpManager;
	public enum Type{bullet,bulletRIP,armor,speed,none};
	public static Type powerUpOffered; 
	public static float speedIncreasePercentage=0.25f;

	public static void Load()
	{	
		bullet = PlayerPrefs.GetInt ("bulletBonus");
		bulletRIP = PlayerPrefs.GetInt("bulletRIPBonus");
		armor =  PlayerPrefs.GetInt ("armorBonus");
		speed =  PlayerPrefs.GetInt ("speedBonus");
		PlayerPrefs.Save ();
	}
	public static void Save ()
	{
		PlayerPrefs.SetInt ("bulletBonus", bullet);
		PlayerPrefs.SetInt ("bulletRIPBonus", bulletRIP);
		PlayerPrefs.SetInt ("armorBonus", armor);
		PlayerPrefs.SetInt ("speedBonus", speed);
		PlayerPrefs.Save ();
	}
	public static Type ChoosePowerUp(bool noneIsOption)
	{
		// Gives no power-up when the flags add up to 4, or when both stored days equal today's day
		// of year.
		if(bullet+bulletRIP+armor+speed== 4 || (PlayerPrefs.GetInt("LastPowerUpDay")==System.DateTime.Now.DayOfYear && PlayerPrefs.GetInt("LastChanceDay")==System.DateTime.Now.DayOfYear))
			return Type.none;

		// Because the total starts just above zero, a thin slice at the top of the range falls
		// through to Type.none even when none is not an option.
		float weightedTotal = 0.01f;
		if(bullet!=1)
			weightedTotal+= Probability.bullet;
		if(bulletRIP!=1)
			weightedTotal+= Probability.bulletRIP;

		if(armor!=1)
			weightedTotal+= Probability.armor;
		if(speed!=1)
			weightedTotal+= Probability.speed;
		if(noneIsOption)
			weightedTotal+= weightedTotal/(Probability.bullet+Probability.bulletRIP+Probability.armor+Probability.speed + 0.001f)*Probability.none;

		float randomized = Random.Range(0,weightedTotal);
		float temp = 0;

		if (bullet != 1)
		{
			temp += Probability.bullet;
			if(randomized <temp)
			{
				return PowerUp.Type.bullet;
			}
		}
		if(bulletRIP!=1)
		{
			temp+=Probability.bulletRIP;
			if(randomized<temp)
			{
				return PowerUp.Type.bulletRIP;
			}
		}
		if (armor != 1)
		{
			temp+=Probability.armor;
			if(randomized<temp)
			{
				return PowerUp.Type.armor;
			}
		}
		if (speed != 1)
		{
			temp+=Probability.speed;
			if(randomized<temp)
			{
				return PowerUp.Type.speed;
			}
		}
		return PowerUp.Type.none;
	}

	public static bool OfferStartPowerUp()
	{
		powerUpManager = Object.FindObjectOfType<PowerUpManager> ();
		Load ();

		// An offer needs at least one unheld power-up, a NoStartPowerUp setting other than 1, no
		// offer made yet today, and a prior call to WaitedForPlay.
		if(bullet+armor+speed+bulletRIP<4 && PlayerPrefs.GetInt("NoStartPowerUp")!=1)
		{
			if (PlayerPrefs.GetInt ("LastPowerUpDay") != System.DateTime.Now.DayOfYear && m_WaitedForPlay)
			{
				// powerUpChosen keeps the same pick across the repeated per-frame calls.
				if (!powerUpChosen)
				{
					powerUpOffered=ChoosePowerUp (false);
					powerUpChosen = true;
				}

				if (powerUpOffered == Type.none)
				{
					// A none pick skips the buttons and goes to the timed branch, which only
					// stamps the day after the wait.
					buttonPressed = true;
				}

				else if(!buttonPressed)
				{
					if(GUI.Button(new Rect( Screen.width*0.14f + Screen.height*0.45f, Screen.height * 0.55f,  (Screen.width*0.72f-Screen.height*0.45f), ((Screen.width*0.72f-Screen.height*0.45f)/4)), "JUST TO COMPILE"))
					{
						LaunchController launchController = Locator.Get<LaunchController>();
						AnalyticsManager.Instance.IncrementPowerUpWatches();
						AnalyticsManager.Instance.SendOffPowerUpVideos();

						buttonPressed = true;
						if(launchController && !launchController.NoAds)
						{
							powerUpManager.adManager.ShowRewardedAd(powerUpManager);

						}
						// Returns false so the caller keeps calling while the 10-second wait below
						// runs.
						return false;
					}

					if(GUI.Button(new Rect( Screen.width*0.4f + Screen.height*0.225f, Screen.height * 0.775f, Screen.width*0.2f, Screen.height*0.1f), "No Thanks"))
					{
						// Declining stamps today, so the offer does not come back until the day of
						// year changes.
						PlayerPrefs.SetInt("LastPowerUpDay",System.DateTime.Now.DayOfYear);
						return true;
					}

					return false;
				}

				else 
				{
					// Zero means the wait has not started yet, so the first call records the start
					// time.
					if(congratsStartTime==0)
					{
						congratsStartTime = Time.timeSinceLevelLoad;
					}
					
					// After 10 seconds, it grants the picked flag, clears the per-offer state so
					// the next offer starts fresh, stamps the day and saves.
					if(Time.timeSinceLevelLoad>congratsStartTime+10)
					{

						powerUpChosen = false;
						buttonPressed=false;
						congratsStartTime=0;
						if(powerUpOffered==Type.bullet)
							bullet =1;
						if(powerUpOffered==Type.bulletRIP)
							bulletRIP=1;
						if(powerUpOffered==	Type.armor)
							armor=1;
						if(powerUpOffered==Type.speed)
							speed=1;

						PlayerPrefs.SetInt("LastPowerUpDay",System.DateTime.Now.DayOfYear);
						Save();

						return true;
					}
					else
						return false;
				}
			}
		}
		// True tells the caller that there is nothing left to show.
		return true;
	}


	public static void Reset()
	{
		bullet = 0;
		bulletRIP = 0;
		armor = 0;
		speed = 0;
		Save ();
	}

	/// <summary>
	/// Sets m_NoPowerUp when no flag is held. GetNoPowerUp reads the result, so this must be called
	/// first.
	/// </summary>
	public static void NoPowerUp()
	{
		if(bullet + bulletRIP + armor + speed >= 1)
		{
			m_NoPowerUp=false;
		}

		
		else
		{
			m_NoPowerUp=true;
		}
	}

	public static void WaitedForPlay()
	{
		m_WaitedForPlay=true;
	}

	public static bool GetNoPowerUp()
	{
		return m_NoPowerUp;
	}

	public static void PlayerDied()
	{
		m_PlayerDied = true;
	}
}
