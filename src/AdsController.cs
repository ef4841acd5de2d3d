using UnityEngine;
using Heyzap;


/// <summary>
/// Persistent single instance that decides when interstitials show and delivers rewarded-video
/// experience.
/// </summary>
public class AdsController : MonoBehaviour
{
	public const int EXPERIENCE_REWARD = 75;

	// interstitial frequency settings
	public const int INTERSTITIAL_RANDOM_MIN = 4; // minimum number of games that must go by before an interstitial is shown
	/// <summary>
	/// Inclusive bound: the reset below passes MAX + 1 because Random.Range on ints excludes its
	/// upper limit, giving 4 or 5.
	/// </summary>
	public const int INTERSTITIAL_RANDOM_MAX = 5; // maximum number of games  
	public const int INTERSTITIAL_FREQUENCY_DELAY = 60; // minimum number of seconds that must pass before an interstitial is shown
	
	public const int REWARDED_EVERY = 4; // offer a rewarded video ad after x games

	public static AdsController Instance;

	/// <summary>
	/// Starts 61 seconds in the past so the 60 second delay has already passed for the first
	/// interstitial.
	/// </summary>
	private System.DateTime lastInterstitialTime = System.DateTime.Now - System.TimeSpan.FromSeconds(61);

	void Awake()
	{	
		// A duplicate from a reloaded scene destroys itself so Instance keeps the first object.
		if(AdsController.Instance == null)
		{
			AdsController.Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	
	//##################################################################################################################
	//##################################################################################################################
	//  INCENTIVIZED VIDEO METHODS
	
	// check if a rewarded video is available to play
	public bool IsRewardedAvailable()
	{
		return HZIncentivizedAd.IsAvailable();
	}

	// load a rewarded video into the video cache
	public void LoadRewardedVideo()
	{	
		HZIncentivizedAd.Fetch();
	}
	
	//##################################################################################################################
	//##################################################################################################################
	//  INTERSTITIAL VIDEO METHODS
	
	// check if an interstitial is available to play
	private bool IsInterstitialReady()
	{
		return HZInterstitialAd.IsAvailable();
	}
	
	// load an interstitial into the video cache
	private void LoadInterstitial()
	{	
		HZInterstitialAd.Fetch();
	}

	//##################################################################################################################
	//##################################################################################################################
	//  SHOW AD METHODS

	//  This is called from the Ads Guy button
	public void ShowRewardedVideo()
	{	
		Debug.Log("ShowRewardedVideo()");
		// if rewarded video is available
		if(IsRewardedAvailable())
		{
			HZIncentivizedAd.Show();
		}
		// load a new video
		else
		{
			// With nothing cached, the tap only starts a fetch; the player must tap again once it
			// is ready.
			LoadRewardedVideo();
		}
	}
	
	// decide when and how to show a full screen interstitial
	public void HandleInterstitials(bool isTheAdsGuyActive)
	{
		// counter on hurdles and swimming must be relatively lower
		if(ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).isTechnical)
		{
			// Technical events count three games per play, e.g. a counter of 4 reaches 1 after one
			// technical event.
			Prefs.AddInt("GamesToInterstitial", -3);
		}
		else
		{
			Prefs.AddInt ("GamesToInterstitial", -1);
		}

		// The counter is decremented before these early returns, so it keeps falling for low-level
		// players and those who removed ads.
		if(Prefs.GetInt("Level") < 2)
		{
			Debug.LogWarning("HandleInterstitials() LEVEL BELOW 2");
			return;
		}
		
		// user has paid the iap to remove ads
		if(Prefs.GetBool("AdsRemoved") == true)
		{
			Debug.LogWarning("HandleInterstitials() ADS REMOVED!");
			return;
		}
		
		Debug.Log("HandleInterstitials()");
		
		// if an interstitial is not ready
		if(IsInterstitialReady() == false)
		{
			Debug.LogWarning("HandleInterstitials() VIDEO NOT AVAILABLE");
			
			// begin loading another video for the next interstitial opportunity
			LoadInterstitial();
		}
		// an interstitial is available
		else
		{			
			// At most one interstitial per 60 seconds even when the counter has run out.
			if((System.DateTime.Now - lastInterstitialTime).TotalSeconds < INTERSTITIAL_FREQUENCY_DELAY)
			{
				Debug.LogWarning("HandleInterstitials() FREQUENCY DELAY DID NOT PASS. SECONDS FROM LAST INTERSTITIAL: " + (System.DateTime.Now - lastInterstitialTime).TotalSeconds);
				return;
			}
			
			if (isTheAdsGuyActive)
			{
				Debug.LogWarning("HandleInterstitials() ADS GUY IS ACTIVE.");
				return;
			}
			
			// check the preferences to see what time it is
			// GAMES_TO_INTERSTITIAL is reduced by the game buttons
			if(Prefs.GetInt("GamesToInterstitial") <= 0)
			{
				//Show interstitial:
				ShowInterstitial();
			}
			else
			{
				Debug.Log("GAMES_TO_INTERSTITIAL = " + Prefs.GetInt("GamesToInterstitial"));
			}
		}
	}

	private void ShowInterstitial()
	{
		Debug.Log ("ShowInterstitial()");
		if (IsInterstitialReady()) { 
			// show the ad:
			HZInterstitialAd.Show();
			lastInterstitialTime = System.DateTime.Now;
			
			// reset the interstitial counter
			Prefs.SetInt("GamesToInterstitial", Random.Range(INTERSTITIAL_RANDOM_MIN, INTERSTITIAL_RANDOM_MAX + 1));
			
		} else {
			LoadInterstitial();
		}
	}

	//Give player the experience from ads
	public void RewardPlayer(int expAmount)
	{
		// While the ads guy panel exists it handles the reward itself instead of adding experience
		// here.
		if(UITheAdsGuy.Instance != null)
		{
			UITheAdsGuy.Instance.RewardPlayer(expAmount);
		}
		else
		{
			// give player exp
			ExperienceController.Instance.AddExperience(expAmount);
		}
	}
	
	
	// DEBUGGING TOOLS //
	public int DebugGetTimeToInter()
	{
		// Negative seconds since the last interstitial.
		return -(int)(System.DateTime.Now - lastInterstitialTime).TotalSeconds;
	}
}
