/*
 * Turns keyboard input into javelin run and throw actions for whichever player is active, and also
 * offers press methods that reward alternating left and right presses. Each frame, Update serves
 * one player: player 1 in single-player games, and otherwise the side that ResultHolder marks as
 * having the turn. Arrow keys go straight to that player's OnButtonClicked. Space press and
 * release go to the PlayerControllerJavelinThrow found under the player's controller. The public
 * press methods share per-player side flags and a punish timer.
 */
using UnityEngine;

public class InputJavelinWebgl : MonoBehaviour {
    [SerializeField]
    private BasePlayerController playerControllerP1;
    [SerializeField]
    private BasePlayerController playerControllerP2;
    private DisciplineScriptable discData;

    /// <summary>
    /// True when the last accepted press for player 1 was the left arrow. The press methods use it
    /// to tell an alternating press from a repeat.
    /// </summary>
    private bool leftArrowP1;
    private bool leftArrowP2;
    /// <summary>
    /// Stays set until the first press of a sequence, which is forwarded whatever its side. A Space
    /// release sets it again, so the next sequence starts fresh.
    /// </summary>
    private bool firstInputP1;
    private bool firstInputP2;
    private bool is2PlayerGames;
    private bool isCurrent2Player;

    /// <summary>
    /// Seconds left in a player's punishment. At or below zero, alternating presses get through,
    /// and the starting value of -1 leaves both players unpunished.
    /// </summary>
    private float punishTimerP1 = -1f;
    private float punishTimerP2 = -1f;

    /// <summary>
    /// Length in seconds of the punishment that a repeated press starts.
    /// </summary>
    private float punishTime = 0.1f;
    private void Start() {
        leftArrowP1 = false;
        leftArrowP2 = false;
        
        firstInputP1 = true;
        firstInputP2 = true;

        is2PlayerGames = GameState.Is2PlayerGame;
    }

    private void Update() {
        if (is2PlayerGames) {
            if (ResultHolder.Instance.P1Turn) {
                PlayerInputP1();
            } else {
                PlayerInputP2();
            }
        } else {
            PlayerInputP1();
        }
    }

    private void PlayerInputP1() {
        if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            playerControllerP1.OnButtonClicked(true);
        }

        if (Input.GetKeyDown(KeyCode.RightArrow)) {
            playerControllerP1.OnButtonClicked(false);
        }    
        if (Input.GetKeyDown(KeyCode.Space)) {
            playerControllerP1.GetComponentInChildren<PlayerControllerJavelinThrow>().ThrowButtonPressed();
        }
        if (Input.GetKeyUp(KeyCode.Space)) {
            playerControllerP1.GetComponentInChildren<PlayerControllerJavelinThrow>().ThrowButtonReleased();
            firstInputP1 = true;

        }
        // The timer runs down only while this player's input pass runs, so in a two-player game
        // the waiting player's timer pauses.
        if (punishTimerP1 > 0) {
            punishTimerP1 -= Time.deltaTime;
        }
    }
    private void PlayerInputP2() {
        if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            playerControllerP2.OnButtonClicked(true);
        }
        if (Input.GetKeyDown(KeyCode.RightArrow)) {
            playerControllerP2.OnButtonClicked(false);
        }
        if (Input.GetKeyDown(KeyCode.Space)) {
            playerControllerP2.GetComponentInChildren<PlayerControllerJavelinThrow>().ThrowButtonPressed();
        }
        if (Input.GetKeyUp(KeyCode.Space)) {
            playerControllerP2.GetComponentInChildren<PlayerControllerJavelinThrow>().ThrowButtonReleased();
            firstInputP2 = true;
        }
        if (punishTimerP2 > 0) {
            punishTimerP2 -= Time.deltaTime;
        }
    }
    public void LeftArrowPressP1() {
        if (firstInputP1) {
            playerControllerP1.OnButtonClicked(true);
            leftArrowP1 = true;
            firstInputP1 = false;
        } else {
            // An opposite-side press always flips the side, but it reaches the controller only
            // after any punishment has run out. Trace: Left is accepted, Left again sets the timer
            // to 0.1, and Right within 0.1 s is swallowed but still flips the side, so the next
            // Left after the timer ends counts.
            if (!leftArrowP1) {
                if (punishTimerP1 <= 0) {
                    playerControllerP1.OnButtonClicked(true);
                }
                leftArrowP1 = true;
            } else {
                // Repeating the same side restarts the punishment and sends no click.
                punishTimerP1 = punishTime;
            }
        }
    }

    public void RightArrowPressP1() {
        if (firstInputP1) {
            playerControllerP1.OnButtonClicked(false);
            leftArrowP1 = false;
            firstInputP1 = false;
        }
        else {
            if (leftArrowP1) {
                if (punishTimerP1 <= 0) {
                    playerControllerP1.OnButtonClicked(false);
                }
                leftArrowP1 = false;
            } else {
                punishTimerP1 = punishTime;
            }
        }
    }
    public void LeftArrowPressP2() {
        if (firstInputP2) {
            playerControllerP2.OnButtonClicked(true);
            leftArrowP2 = true;
            firstInputP2 = false;
        } else {
            if (!leftArrowP2) {
                if (punishTimerP2 <= 0) {
                    playerControllerP2.OnButtonClicked(true);
                }
                leftArrowP2 = true;
            } else {
                punishTimerP2 = punishTime;
            }
        }
    }

    public void RightArrowPressP2() {
        if (firstInputP2) {
            playerControllerP2.OnButtonClicked(false);
            leftArrowP2 = false;
            firstInputP2 = false;
        }
        else {
            if (leftArrowP2) {
                if (punishTimerP2 <= 0) {
                    playerControllerP2.OnButtonClicked(false);
                }
                leftArrowP2 = false;
            } else {
                punishTimerP2 = punishTime;
            }
        }
    }
}
