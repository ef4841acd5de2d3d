using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Heyzap;

public class AdsHeyzap : MonoBehaviour {
	
	public static AdsHeyzap Instance;

	/// <summary>
	/// Static so that a second instance never starts the SDK or registers listeners again.
	/// </summary>
	private static bool isInit;
	private bool isTestMode =  false;

	void Awake()
	{
		if (Instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	// Use this for initialization
	void Start () 
	{
		if(!isInit)
		{
			if(isTestMode)
			{
				HeyzapAds.ShowDebugLogs();
				HeyzapAds.ShowThirdPartyDebugLogs();
			}

			// Listeners are set right after start so no show or hide event is missed.
			HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

			SetUpInterstitialDisplayListener(); // will check if interstitial has been completed
			SetUpRewardedVideoListener(); // incentivized ad - will check if it has been completed
			SetUpBannerDisplayListener();

			isInit = true;

			if(isTestMode)
			{
				ShowTestSuite();
			}

			// fetching the ad, if not yet fetched
			if(HZIncentivizedAd.IsAvailable() == false)
			{
				HZIncentivizedAd.Fetch();
			}
		}
	}
	
	public void ShowTestSuite ()
	{
		HeyzapAds.ShowMediationTestSuite();
	}

	private void ShowBanner()
	{
		// if we need to manually show banner
		HZBannerShowOptions showOptions = new HZBannerShowOptions();
		showOptions.Position = HZBannerShowOptions.POSITION_BOTTOM;
		HZBannerAd.ShowWithOptions(showOptions);
	}

	public void ShowInterstitial()
	{
		HZInterstitialAd.Show();
	}

	private void SetUpBannerDisplayListener()
	{
		// Supply Heyzap with a listener that will receive notifications when ads show, fail to load, are closed etc.
		HZBannerAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if ( adState == "loaded" ) {
				// this listener tells you that the banner has loaded, you can optionally call
				// ShowWithOptions here to manually show it
			}
			if ( adState == "error" ) {
				// This calls back when an error occurs fetching banners
			}
			if ( adState == "click" ) {
				// This calls back when the banner is clicked
			}
		};
		
		// Set the listener for later use
		HZBannerAd.SetDisplayListener( listener );
	}

	private void SetUpInterstitialDisplayListener()
	{
		// callback for when an interstitial has finished showing (or has failed to show)
		// Supply Heyzap with a listener that will receive notifications when ads show, fail to load, are closed etc.
		HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if ( adState.Equals("show") )
			{
				// Called when an ad is shown 
				if(AudioListener.volume == 1)
				{
					ObscuredPrefs.SetBool("wasSoundEnabled", true);
					AudioListener.volume = 0;
				}
				else
				{
					ObscuredPrefs.SetBool("wasSoundEnabled", false);
				}

				// Pauses gameplay under the ad; every closing state below must set the scale back
				// to 1 or the game stays frozen.
				Time.timeScale = 0;
			}
			
			if ( adState.Equals("hide") )
			{
				// Called when an ad is closed
				// Restore the game volume:
				if(ObscuredPrefs.GetBool("wasSoundEnabled"))
				{
					AudioListener.volume = 1;
				}
				
				Time.timeScale = 1;
			}
			
			if ( adState.Equals("click") )
			{
				// Called when an ad is clicked (this does not apply to audio ads)
			}
			
			if ( adState.Equals("failed") )
			{
				// Called when an ad failed to load or failed to show
			}
			
			if ( adState.Equals("available") )
			{
				// Called when an ad is ready to display
			}
			
			if ( adState.Equals("fetched_failed") )
			{
				// Called when an ad was not available to display
			}
			
			if ( adState.Equals("audio_starting") )
			{
				// Called before playing an ad with audio, so you can lower your music volume
			}
			if ( adState.Equals("audio_finished") )
			{
				// Called after an ad with audio has finished playing, so you can set your music volume back
			}
		};
		
		// Set the listener for later use
		HZInterstitialAd.SetDisplayListener( listener );
	}


	private void SetUpRewardedVideoListener()
	{
		// Supply Heyzap with a listener that will receive notifications when incentivized ad shows, 
		// fail to load, are closed, CALLBACK etc.
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			
			// Called when an ad is shown
			if ( adState.Equals("show") )
			{
				// Called when an ad is shown 
				if(AudioListener.volume == 1)
				{
					ObscuredPrefs.SetBool("wasSoundEnabled", true);
					AudioListener.volume = 0;
				}
				else
				{
					ObscuredPrefs.SetBool("wasSoundEnabled", false);
				}
				
				Time.timeScale = 0;

				// Fetches the next rewarded video while this one plays.
				if(HZIncentivizedAd.IsAvailable() == false)
				{
					HZIncentivizedAd.Fetch();
				}
			}

			if ( adState.Equals("hide") )
			{
				// Called when an ad is closed
				// Restore the game volume:
				if(ObscuredPrefs.GetBool("wasSoundEnabled"))
				{
					AudioListener.volume = 1;
				}
				
				Time.timeScale = 1;

				if(HZIncentivizedAd.IsAvailable() == false)
				{
					HZIncentivizedAd.Fetch();
				}
			}
			
			if ( adState.Equals("click") )
			{
				// Called when an ad is clicked (this does not apply to audio ads)
			}
			
			if ( adState.Equals("failed") )
			{
				// Called when an ad failed to load or failed to show
				if(ObscuredPrefs.GetBool("wasSoundEnabled"))
				{
					AudioListener.volume = 1;
				}
				
				Time.timeScale = 1;
			}
			
			if ( adState.Equals("available") )
			{
				// Called when an ad is ready to display
			}
			
			if ( adState.Equals("fetched_failed") )
			{
				// Called when an ad was not available to display
			}

			if ( adState.Equals("incentivized_result_complete") ) // VIDEO WATCHED
			{
				Debug.Log("heyzap reward completed");
				// Experience is granted only on a completed view; the hide state gives nothing.
				AdsController.Instance.RewardPlayer(AdsController.EXPERIENCE_REWARD);
			
				if(ObscuredPrefs.GetBool("wasSoundEnabled"))
				{
					AudioListener.volume = 1;
				}
				
				Time.timeScale = 1;
			}

			if ( adState.Equals("incentivized_result_incomplete") ) // VIDEO WAS NOT WATCHED
			{
				if(ObscuredPrefs.GetBool("wasSoundEnabled"))
				{
					AudioListener.volume = 1;
				}
				
				Time.timeScale = 1;
			}
		};
		
		// Set the listener for later use
		HZIncentivizedAd.SetDisplayListener( listener );
	}
}
