/*
 * Sets up a figure on the game-over screen. SetGameOverCharacter applies the country, skin and
 * gender and shows player one's or player two's marker, or hides it. It then triggers an animation
 * based on place. Awake installs a single idle state.
 */
using UnityEngine;

public class PlayerGameOver : BasePlayerController
{
    public SpriteRenderer playerMark;
    public Sprite p1MarkSprite;
    public Sprite p2MarkSprite;
    public int place = 4;
    protected override void Awake ()
	{
		base.Awake ();
		startState = new PlayerGameOverState (this);
	}

    public void SetGameOverCharacter(Country country, SkinColor skin, Gender gender, int place, bool isPlayer1 = false, bool isPlayer2 = false)
    {
        // place must be stored before SetGameOverAnimation, which reads the field.
        this.place = place;
        SetCountry(country, false);
        SetSkinColor(skin, false);
        SetGender(gender, false);
        SetPlayerMark(isPlayer1,isPlayer2);
        SetGameOverAnimation();
    }

    private void SetPlayerMark(bool isPlayer1,bool isPlayer2)
    {
        // If both flags are true, player one's marker is used.
        if (isPlayer1)
        {
            playerMark.sprite = p1MarkSprite;
            playerMark.enabled = true;
        }
        else if (isPlayer2)
        {
            playerMark.sprite = p2MarkSprite;
            playerMark.enabled = true;
        }
        else
        {
            playerMark.enabled = false;
        }
    }

    private void SetGameOverAnimation()
    {
        // Only first place triggers Win and fourth place Lose; second and third keep the current
        // animation, and any other value logs a warning.
        switch (place)
        {
            case 1:
                animator.SetTrigger("Win");
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                 animator.SetTrigger("Lose");
                break;
            default:
                Debug.LogWarning("INCORRECT PLAYER PLACE!");
                break;
        }
    }
}
