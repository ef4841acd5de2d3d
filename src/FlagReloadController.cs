/*
 * Shows a player's country flag through an animated transition. MakeTransition reads the saved
 * country for player one or two, sets it on the child Image, then fires the child Animator's Show
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlagReloadController : MonoBehaviour {
    public static FlagReloadController Instance;
    private Animator animator;
    private Image flagImage;

    // Use this for initialization
    void Awake () {
        // Keeps the first instance in the static Instance; a later one destroys its object, though
        // the rest of its Awake still runs this frame.
        if (Instance == null)
            Instance = this;
        else if (Instance != this)
            Destroy(gameObject);
        animator = GetComponentInChildren<Animator>();
        flagImage = GetComponentInChildren<Image>();
    }  

    public void MakeTransition(bool isPlayer2)
    {
        if (!isPlayer2)
        {
            flagImage.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));
        }
        else
        {
            flagImage.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country_2"));
        }
        
        animator.SetTrigger("Show");
    }

}
