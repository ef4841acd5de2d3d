/*
 * Refreshes the options popup each time it is enabled and forwards its buttons to the audio,
 * purchase, social and save controllers or to external pages. The sound icon and the choice
 * between the remove-ads and rate rows come from prefs, and the notification row is always hidden.
 * The platform rows are fixed: achievements and privacy are shown, and cloud load is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using UnityEngine.SocialPlatforms;
using MovementEffects;
using UnityEngine.SceneManagement;

public class UIOptionsPopUp : MonoBehaviour {

	public Image soundImage;
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;

	public Image notifImage;
	public Sprite notifOnSprite;
	public Sprite notifOffSprite;

	public GameObject achievementsOption;
	public GameObject iCloudLoadOption;
	public GameObject privacyOption;
	public GameObject removeAdsOption;
	public GameObject rateOption;

	public GameObject removeAdsPopUp;
	public TextMeshProUGUI removeAdsPriceText;
	 
	void OnEnable () {
		// Moving the popup to the last sibling draws it above the other children of its parent.
		this.transform.SetAsLastSibling ();
		SetAudioSprites ();
		SetNotifSprites ();
		SetPlatformSpecific ();
		CheckRemoveAds ();
		// Closes any remove-ads sub-popup left open, so the popup always opens on its main page;
		// the progress save then runs on every open.
		ButtonCloseRemoveAds ();
		ICloudController.SaveProgress ();
	}

	void SetAudioSprites() {
		if (Prefs.GetBool ("AudioSound")) {
			soundImage.sprite = soundOnSprite;
		} else {
			soundImage.sprite = soundOffSprite;
		}
	}

	void SetNotifSprites() {
		// Hiding the icon's parent removes the whole notification row.
		notifImage.transform.parent.gameObject.SetActive (false);
	}

	void SetPlatformSpecific() {
		achievementsOption.SetActive(true);
		iCloudLoadOption.SetActive(false);
		privacyOption.SetActive(true);
	}

	void CheckRemoveAds() {
		// Once ads are removed, the remove-ads row gives way to the rate row; before that, the
		// reverse holds.
		if (Prefs.GetBool ("AdsRemoved")) {
			removeAdsOption.SetActive (false);
			rateOption.SetActive (true);
		} else {
			removeAdsOption.SetActive (true);
			rateOption.SetActive (false);
		}
	}

	public void ButtonSoundToggle() {		
		if (Prefs.GetBool ("AudioSound")) {
			AudioController.Instance.MuteSound ();
		} else {
			AudioController.Instance.UnmuteSound ();
		}
		// The pref is read again after the mute or unmute call, so the icon shows whatever state
		// that call leaves.
		SetAudioSprites ();
	}

	public void ButtonShowRemoveAds() {
		removeAdsPopUp.SetActive (true);
		removeAdsPriceText.text = string.Format ("GET {0}", IAPController.Instance.removeAdsPrice);
	}

	public void ButtonCloseRemoveAds() {
		removeAdsPopUp.SetActive (false);
	}

	public void ButtonBuyRemoveAds() {
		IAPController.Instance.BuyRemoveAds ();
	}

	public void ButtonRestorePurchases() {
		IAPController.Instance.RestorePurchases();
	}

	public void ButtonMoreGames() {
		Application.OpenURL("https://store.example/apps/developer?id=studio+games");
	}

	public void ButtonLike() {
		Application.OpenURL("https://social.example/studiogames");
	}

	public void ButtonAchievements() {
		SocialController.Instance.ShowAchievements ();
	}

	public void ButtonLeaderboards() {
		SocialController.Instance.ShowLeaderboard ();
	}

	public void ButtonNotifications() {
	}

	public void ButtonICloudLoad() {
		ICloudController.LoadProgress ();

		NativeAlerts.ShowNativeAlert ("Your progress has been loaded from iCloud", "OK", "Sports Hero");
	}

	public void ButtonClose() {
		this.gameObject.SetActive (false);
	}

	public void ButtonRate() {
		Prefs.SetBool ("Rated", true);
		Application.OpenURL("https://store.example/apps/details?id=com.studiogames.game");
	}

	public void ButtonPrivacy() {
		Application.OpenURL("http://www.studiogames.example/privacypolicy");
	}

	public void DebugInvisibleButtonsMode () {
		GameState.TrailerInvisibleButtons = !GameState.TrailerInvisibleButtons;
	}

}
