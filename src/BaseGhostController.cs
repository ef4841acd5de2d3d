/*
 * Base for ghost runners. On Awake it picks a random skin and country, takes the gender from saved
 * prefs, and applies the matching materials and animator controller. It also runs a small state
 * machine: Start enters startState and Update forwards each frame to the current state. startState
 * must therefore be assigned before Start, because the setter calls EnterState on the new value.
 */
using MovementEffects;
using UnityEngine;

public abstract class BaseGhostController : MonoBehaviour
{
    private IGhostState currentState;

    [HideInInspector]
    public IGhostState startState;
    [HideInInspector]
    public IGhostState runState;
    [HideInInspector]
    public IGhostState finishState;

    [HideInInspector]
    public int SkinColorID;
    [HideInInspector]
    public int CountryID;
    [HideInInspector]
    public int GenderID;

    public SpriteRenderer bodyRenderer;
    public SpriteRenderer shirtRenderer;
    public SpriteRenderer shortsRenderer;

    [HideInInspector]
    public CountryScriptable countryScriptable;
    public Animator animator;
    public RuntimeAnimatorController animMale;
    public RuntimeAnimatorController animFemale;

    public float baseSpeed = 0.5f;


    public IGhostState CurrentState
    {
        get
        {
            return currentState;
        }
        set
        {
            // Assigning the current state again does nothing, so EnterState and ExitState do not
            // rerun. Otherwise the old state exits before the new one enters.
            if (currentState == value)
                return;

            if (currentState != null)
                currentState.ExitState();

            currentState = value;
            currentState.EnterState();
        }
    }

    protected virtual void Awake()
    {
        // Integer Random.Range excludes the max: skin IDs 0–3, country IDs 0–52.
        SkinColorID = UnityEngine.Random.Range(0, 4);
        CountryID = UnityEngine.Random.Range(0, 53);
        GenderID = Prefs.GetInt("Gender");

        SetSkinColor((SkinColor)SkinColorID);
        SetCountry((Country)CountryID);
        SetGender((Gender)GenderID);
    }


    #region setStuffUp

        
    public void SetCountry(Country country)
    {
        // Shirt and shorts materials both come from the country's asset, which is looked up
        // through ResourcesHolder.
        countryScriptable = ResourcesHolder.Instance.GetCountryScriptable(country);
        shirtRenderer.material = countryScriptable.ShirtMaterial;
        shortsRenderer.material = countryScriptable.ShortsMaterial;
    }

    public void SetSkinColor(SkinColor color)
    {
        bodyRenderer.material = ResourcesHolder.Instance.GetBodyMaterial(color);
    }

    public void SetGender(Gender gender)
    {

        // Any gender other than Female falls back to the male controller.
        if (gender == Gender.Female)
        {
            animator.runtimeAnimatorController = animFemale;
        }
        else
        {
            animator.runtimeAnimatorController = animMale;
        }
    }
    #endregion

    private void Start()
    {
        CurrentState = startState;
    }

    private void Update()
    {
        currentState.UpdateState();
    }
}
