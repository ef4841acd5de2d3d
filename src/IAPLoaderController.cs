/*
 * Singleton loader overlay whose Canvas starts hidden; ShowLoader enables it and schedules
 * HideLoader after 30 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPLoaderController : MonoBehaviour {
	public static IAPLoaderController Instance;
    Canvas canvas;

	void Awake () {
        if (Instance == null)
            Instance = this;
        else if (Instance != this)
            Destroy(gameObject);
        canvas = GetComponent<Canvas>();
        HideLoader();
	}
	
	public void ShowLoader()
    {
        canvas.enabled = true;
        // Cancelling first restarts the 30-second window on each ShowLoader call instead of
        // stacking hides.
        CancelInvoke("HideLoader");
        Invoke("HideLoader", 30f);
    }

    public void HideLoader()
    {
        canvas.enabled = false;
    }
}
