/*
 * Menu preview figure. Awake loads skin colour, country and gender from stored preferences, using
 * keys with a "_2" suffix for player two. While enabled it follows the player-select panel's
 * change events. Each setter ignores calls whose isPlayer2 argument doesn't match this figure, so
 * one event broadcast can drive both figures while each applies only its own changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMainMenu : MonoBehaviour
{
    public bool isPlayer2;
    public Image bodyRenderer;
    public Image shirtRenderer;
    public Image shortsRenderer;

    public Animator animator;
    public RuntimeAnimatorController animMale;
    public RuntimeAnimatorController animFemale;

    [HideInInspector]
    public CountryScriptable countryScriptable;

    protected virtual void Awake()
    {
        if (isPlayer2)
        {
            // Player two passes true so its setters' guard lets the call through; player one
            // passes false.
            SetSkinColor((SkinColor)Prefs.GetInt("SkinColor_2"), true);
            SetCountry((Country)Prefs.GetInt("Country_2"), true);
            SetGender((Gender)Prefs.GetInt("Gender_2"), true);
        }
        else
        {
            SetSkinColor((SkinColor)Prefs.GetInt("SkinColor"), false);
            SetCountry((Country)Prefs.GetInt("Country"), false);
            SetGender((Gender)Prefs.GetInt("Gender"), false);
        }
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed figure from
    /// receiving panel events.
    /// </summary>
    void OnEnable()
    {
        UIPanelSelectPlayer.OnCountryChanged += SetCountry;
        UIPanelSelectPlayer.OnSkinColorChanged += SetSkinColor;
        UIPanelSelectPlayer.OnGenderChanged += SetGender;
    }

    void OnDisable()
    {
        UIPanelSelectPlayer.OnCountryChanged -= SetCountry;
        UIPanelSelectPlayer.OnSkinColorChanged -= SetSkinColor;
        UIPanelSelectPlayer.OnGenderChanged -= SetGender;
    }

    public void SetCountry(Country country, bool isPlayer2 = false)
    {
        // Since the flag defaults to false, a call that omits it reaches only player one's figure.
        if (this.isPlayer2 != isPlayer2)
            return;

        countryScriptable = ResourcesHolder.Instance.GetCountryScriptable(country);
        shirtRenderer.material = countryScriptable.ShirtMaterial;
        shortsRenderer.material = countryScriptable.ShortsMaterial;
    }

    public void SetSkinColor(SkinColor color, bool isPlayer2 = false)
    {
        if (this.isPlayer2 != isPlayer2)
            return;

        bodyRenderer.material = ResourcesHolder.Instance.GetBodyMaterial(color);
    }

    public void SetGender(Gender gender, bool isPlayer2 = false)
    {
        if (this.isPlayer2 != isPlayer2)
            return;

        // Any gender other than Female gets the male animator controller.
        if (gender == Gender.Female)
            animator.runtimeAnimatorController = animFemale;
        else
            animator.runtimeAnimatorController = animMale;
    }
}
