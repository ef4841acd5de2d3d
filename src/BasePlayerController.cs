using UnityEngine;

/// <summary>
/// Owns the player state machine and the appearance set from saved preferences or live selection
/// panel events.
/// </summary>
public abstract class BasePlayerController : MonoBehaviour
{
    /// <summary>
    /// Whether player is player 2
    /// </summary>
    public bool isPlayer2;

    /// <summary>
    /// The sprite renderer of the body
    /// </summary>
    public SpriteRenderer bodyRenderer;
    /// <summary>
    /// The sprite renderer of the shirt
    /// </summary>
    public SpriteRenderer shirtRenderer;
    /// <summary>
    /// The sprite renderer of the shorts
    /// </summary>
    public SpriteRenderer shortsRenderer;

    [HideInInspector]
    public CountryScriptable countryScriptable;

    /// <summary>
    /// The animator of the player
    /// </summary>
    public Animator animator;

    /// <summary>
    /// The animator controller of the player male version
    /// </summary>
    public RuntimeAnimatorController animMale;
    /// <summary>
    /// The animator controller of the player female version
    /// </summary>
    public RuntimeAnimatorController animFemale;

    /// <summary>
    /// gender definition of the player
    /// </summary>
    public Gender gender;

    /// <summary>
    /// Transfrom of the finish line
    /// </summary>
    public Transform meta;

    /// <summary>
    /// The factor by which to correct the current player speed pressing the action button
    /// </summary>
    public float accelerationFactor;
    /// <summary>
    /// The factor by which to correct the current player speed over time
    /// </summary>
    public float dragFactor;
    /// <summary>
    /// The time after which the player reaches full stop after crossing the finish line
    /// </summary>
    public float breakingtime;

    /// <summary>
    /// The player current speed
    /// </summary>
    [HideInInspector]
    public float playerSpeed;
    /// <summary>
    /// Used to avoid jumps and spikes
    /// </summary>
    [HideInInspector]
    public float pastPosition;
    /// <summary>
    /// The result of the attempt without elaborations
    /// </summary>
    [HideInInspector]
    public float reaction;
    /// <summary>
    /// The result of the attempt after eventual elabolations
    /// </summary>
    [HideInInspector]
    public float result;

    /// <summary>
    /// The current state of the player
    /// </summary>
    private IPlayerState currentState;
    /// <summary>
    /// The start state 
    /// </summary>
    [HideInInspector]
    public IPlayerState startState;
    /// <summary>
    /// The run state
    /// </summary>
    [HideInInspector]
    public IPlayerState runState;
    /// <summary>
    /// The finish state
    /// </summary>
    [HideInInspector]
    public IPlayerState finishState;
    /// <summary>
    /// The end state
    /// </summary>
    [HideInInspector]
    public IPlayerState endState;

    /// <summary>
    /// The player current basic speed to set in the animator
    /// </summary>
    public float baseSpeed = 1f;
    /// <summary>
    /// The mimimum speed for the player
    /// </summary>
    public float minSpeed = 0.5f;
    /// <summary>
    /// The player current speed used for the animation
    /// </summary>
    public float speedFactor = 1f;
    /// <summary>
    /// The player current base speed and speed modified
    /// </summary>
    public float currentSpeedFactor = 1f;

    /// <summary>
    /// The public get-set parameter for the playerStates
    /// </summary>
    public IPlayerState CurrentState 
    {
        get => currentState;
        set
        {
            // Assigning the current state again is ignored, so EnterState never reruns for the
            // same state.
            if (currentState == value)
                return;

            // The first assignment has no previous state to exit.
            if (currentState != null)
            {
                currentState.ExitState();
            }

            currentState = value;
            // A null value passes the null check above but throws here; states must be created
            // before Start.
            currentState.EnterState();
        }
    }

    protected virtual void Awake()
    {   
        // Player 2 reads the "_2" preference keys and passes true so its own isPlayer2 guard
        // accepts the change.
        if(isPlayer2)
        {
            //Nationality and skins
            SetSkinColor((SkinColor)Prefs.GetInt("SkinColor_2"), true);
            SetCountry((Country)Prefs.GetInt("Country_2"), true);
            SetGender((Gender)Prefs.GetInt("Gender_2"), true);
        }
        else
        {
            //Nationality and skins
            SetSkinColor((SkinColor)Prefs.GetInt("SkinColor"), false);
            SetCountry((Country)Prefs.GetInt("Country"), false);
            
            //Gender
            SetGender((Gender)Prefs.GetInt("Gender"), false);
        }

    }

    /// <summary>
    /// Panel events reach both players; each setter filters by the isPlayer2 flag.
    /// </summary>
    private void OnEnable()
    {
        UIPanelSelectPlayer.OnCountryChanged += SetCountry;
        UIPanelSelectPlayer.OnSkinColorChanged += SetSkinColor;
        UIPanelSelectPlayer.OnGenderChanged += SetGender;
    }

    private void OnDisable()
    {
        UIPanelSelectPlayer.OnCountryChanged -= SetCountry;
        UIPanelSelectPlayer.OnSkinColorChanged -= SetSkinColor;
        UIPanelSelectPlayer.OnGenderChanged -= SetGender;
    }

    /// <summary>
    /// pastPosition is seeded before the first state so the first speed reading has no jump.
    /// </summary>
    private void Start()
    {
        pastPosition = transform.position.x;
        CurrentState = startState;
    }

    private void Update()
    {
        // Fails if no state has been set yet; Start sets startState before the first Update.
        currentState.UpdateState();
        SetAnimSpeed();
    }

    /// <summary>
    /// Sets the animator speed parameter using the current player speed
    /// </summary>
    private void SetAnimSpeed()
    {
        animator.SetFloat(AnimHash.ParamSpeed, currentSpeedFactor);
    }

    public void SetCountry(Country country, bool isPlayer2 = false)
    {
        // Ignores changes meant for the other player.
        if(this.isPlayer2 != isPlayer2)
        {
            return;
        }

        countryScriptable = ResourcesHolder.Instance.GetCountryScriptable(country);

        // In swimming, except on the game over player, shirt and shorts materials are swapped.
        if (GameState.CurrentDiscipline == Discipline.Swimming && GetType()!=typeof(PlayerGameOver))
        {
            shirtRenderer.material = countryScriptable.ShortsMaterial;
            shortsRenderer.material = countryScriptable.ShirtMaterial;
        }
        else
        {
            shirtRenderer.material = countryScriptable.ShirtMaterial;
            shortsRenderer.material = countryScriptable.ShortsMaterial;
        }
    }

    public void SetSkinColor(SkinColor color, bool isPlayer2 = false)
    {
        if(this.isPlayer2 != isPlayer2)
        {
            return;
        }

        bodyRenderer.material = ResourcesHolder.Instance.GetBodyMaterial(color);
    }

    public void SetGender(Gender gender, bool isPlayer2 = false)
    {   
        if(this.isPlayer2 != isPlayer2)
        {
            return;
        }

        this.gender = gender;

        if (gender == Gender.Female)
        {
            animator.runtimeAnimatorController = animFemale;
        }
        else
        {
            animator.runtimeAnimatorController = animMale;
        }
    }

    /// <summary>
    /// Called from the callbacks that represents the input actions
    /// </summary>
    /// <param name="isLeftButton">Whether is from the left button or from the right once</param>
    public void OnButtonClicked(bool isLeftButton)
    {
        currentState.OnButtonClicked(isLeftButton);
    }
    public void OnButtonDown(bool isLeftButton)
    {
        currentState.OnButtonDown(isLeftButton);
    }
    public void OnButtonUp()
    {
        // Used in some discipline
        currentState.OnButtonUp();
    }
}
