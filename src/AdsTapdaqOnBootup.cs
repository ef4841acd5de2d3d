using UnityEngine;

/// <summary>
/// Shows one interstitial on boot, only for players who have played before and kept ads.
/// </summary>
public class AdsTapdaqOnBootup : MonoBehaviour {

	// variables to control whether an interstitial is shown on first load of the game
	bool hasShowedInterstitial = false; 							// has an interstitial been shown
	private float timeSinceStart = 0f;							// the amount of time that has passed since starting the game
	/// <summary>
	/// Static so the boot ad shows at most once per app run even if this object is enabled again.
	/// </summary>
	private static bool shownOnce = false;							// has an interstitial been shown on opening

	private void OnEnable()
	{
		if(!Prefs.GetBool("AdsRemoved") && Prefs.GetInt("GamesPlayed") > 0) {
			Tapdaq.hasInterstitialsAvailableForOrientation += DisplayInterstitialWhenAvailable;
			Tapdaq.didCloseInterstitial += DidCloseInterstitial;
			
			hasShowedInterstitial = false;
		}
	}
	
	private void OnDisable()
	{
		// Unsubscribing is safe even when OnEnable did not subscribe, since removing an absent
		// delegate does nothing; ads removed since then still leave handlers to remove.
		Tapdaq.hasInterstitialsAvailableForOrientation -= DisplayInterstitialWhenAvailable;
		Tapdaq.didCloseInterstitial -= DidCloseInterstitial;
	}

	private void Update()
	{
		timeSinceStart += Time.deltaTime;		
	}

	void DisplayInterstitialWhenAvailable (string orientation)
	{			
		// Only ads that arrive within 7 seconds of enabling are shown, so none appears mid-game.
		if (!hasShowedInterstitial && timeSinceStart < 7.0f) {
			//This function is called when an interstitial is available to be shown to the user.
			
			int newOrientation = int.Parse(orientation);
			
			// orientation = 0 = portrait
			// orientation = 1 = landscape
			
			// checking if the boot up interstitial has been shown already and checking screen orientation 
			if(!shownOnce && Screen.width < Screen.height && newOrientation == 0)
			{
				Tapdaq.ShowInterstitial();
				shownOnce = true;
				hasShowedInterstitial = true;
			}
			if(!shownOnce && Screen.width > Screen.height && newOrientation == 1)
			{
				Tapdaq.ShowInterstitial();
				shownOnce = true;
				hasShowedInterstitial = true;
			}
		}
	}
	
	void DidCloseInterstitial ()
	{
		// Waits 3 seconds before allowing another show, though shownOnce already blocks it for
		// this run.
		Invoke("SetHasShowedInterstitial", 3);
	}

	void SetHasShowedInterstitial()
	{
		hasShowedInterstitial = false;
	}
}
