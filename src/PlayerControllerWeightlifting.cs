/*
 * Drives a weightlifter through IState objects. CurrentPlayerState swaps states with exit and
 * enter calls, Update forwards each frame to the current state, and GetGender tells states which
 * voice to use.
 */
using UnityEngine;

public class PlayerControllerWeightlifting : BasePlayerController
{
    private IState currentPlayerState;
    public Animator playerAnimator;
    public Animator FemaleAnimator;
    public Animator MaleAnimator;
    public bool isMale;
    public GameObject fart;

    public IState CurrentPlayerState
    {
        get { return currentPlayerState; }
        // Reassigning the current state is ignored. Otherwise the old state exits first and the
        // new one enters, which requires a non-null value.
        set
        {
            if (currentPlayerState == value)
                return;
            if (currentPlayerState != null)
                currentPlayerState.OnExit();
            currentPlayerState = value;
            currentPlayerState.OnEnter();
        }
    }

    private void Update()
    {
        // A state must be assigned before the first frame, or this call throws.
        currentPlayerState.OnUpdate();
    }

    public bool GetGender()
    {
        if (playerAnimator.runtimeAnimatorController == animMale)
        {
            isMale = true;
        }
        else
        {
            isMale = false;
        }

        Debug.Log("Is male: " + isMale);
        return isMale;
    }

    public void CreatePlayerFromData(Country country, SkinColor skinColor, Gender gender, bool isFemale,bool isPlayer2)
    {
        this.isPlayer2 = isPlayer2;
        SetCountry(country, isPlayer2);
        SetSkinColor(skinColor, isPlayer2);
        SetGender(gender, isPlayer2);
    }
}
