/*
 * Pole-vault player controller. It creates its five states on Awake and stores jump data shared
 * with them. Unlike the long jump, both press and release of the jump button go to the prepare
 * state, and only while it is current. It keeps the player's jump height, read raw or scaled by
 * 0.34, and a flag for whether the player is in the jump area.
 */
using UnityEngine;

public class PlayerControllerPoleVault : BasePlayerController
{
    public Transform PoleJumpAnimationPosition;

    [HideInInspector] public float angle;
    public IPlayerState prepareJumpState;
    public IPlayerState jumpState;
    [HideInInspector] public PoleVaultEndType EndAttemptType;

    [HideInInspector] public bool HasJumped;

    public Transform ShadowTransform;

    [Header("Slow motion params")] public float minAngle;
    public float maxAngle;
    public float speedThreshold;
    public float minDistance;

    public float targetTimescale;
    public float slowDownDuration;
    public float slowDownSpeed;
    public float speedUpDuration;
    public float speedUpSpeed;
    private float playerJumpHeight;
    private float playerJumpHeightNormalized;
    private bool inJumpArea;
    public float jumpMultiplier = 3f;
    public float angleSpeed = 30;


    protected override void Awake()
    {
        base.Awake();
        startState = new PoleVaultStartState(this);
        runState = new PoleVaultRunState(this);
        prepareJumpState = new PoleVaultPrepareState(this);
        jumpState = new PoleVaultJumpState(this);
        endState = new PoleVaultEndState(this);
    }

    public void JumpButtonPressed()
    {
        // Because both handlers check the prepare state, button presses during the run are
        // ignored.
        if (CurrentState == prepareJumpState)
        {
            (CurrentState as PoleVaultPrepareState).JumpButtonPressed();
        }
    }

    public void JumpButtonReleased()
    {
        if (CurrentState == prepareJumpState)
        {
            (CurrentState as PoleVaultPrepareState).JumpButtonReleased();
        }
    }

    public void SetPlayerJumpHeight(float playerJumpHeight)
    {
        this.playerJumpHeight = playerJumpHeight;
    }

    public float GetPlayerJumpHeight()
    {
        return playerJumpHeight;
    }

    public float GetPlayerJumpHeightNormalized()
    {
        // Recomputed and cached on every call; a height of 5 gives 1.7.
        playerJumpHeightNormalized = 0.34f * GetPlayerJumpHeight();
        return playerJumpHeightNormalized;
    }

    public void SetPlayerInJumpArea(bool inJumpArea)
    {
        this.inJumpArea = inJumpArea;
    }

    public bool GetPlayerInJumpArea()
    {
        return inJumpArea;
    }

    public void PoleFall()
    {
        
    }
}
