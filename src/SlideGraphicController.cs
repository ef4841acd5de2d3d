/*
 * Handles one of two alternating tap zones for a running event, and each zone registers itself in
 * a shared InputDetector as its left or right area at Awake. A tap, or a finger sliding into the
 * zone, counts when the race allows running or is in its last countdown stage. It also needs this
 * side's turn, or no turn set yet. A counted press sends the side to the player controller, grows
 * and brightens the opposite zone, shrinks and dims this one, plays a stamp sound and hands the
 * turn to the other side.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlideGraphicController : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerEnterHandler
{
	private RectTransform buttonTransform;

	private Image image;
	[SerializeField] private InputDetector inputDetector;
	[SerializeField] private BasePlayerController playerController;

	[SerializeField] private bool isLeftButton; 


	public CompetitionControllerTrack competitionoController;

	private Color normalColor = new Color(1f, 1f, 1f, 0.3f);
	private Color pressedColor = new Color(1f, 1f, 1f, 0.7f);

	private float startTime;
	private float timeSinceStarted;
	private float percentageProgress;
	private float durationTime = 0.05f;

	private Vector2 minSize = new Vector2(230, 230);
	private Vector2 maxSize = new Vector2(255, 255);

	private Vector2 baseSize;

	private void Awake()
	{
		image = transform.parent.GetComponent<Image>();
		buttonTransform = transform.parent.GetComponent<RectTransform>();
        if (isLeftButton)
        {
            inputDetector.LeftArea = this;
        }
        else
        {
            inputDetector.RightArea = this;
        }
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The first pointer to enter is stored, even while paused, so later enters can be matched
        // against it.
        if (inputDetector.CurrentTouchData == null)
        {
            inputDetector.CurrentTouchData = eventData;
        }
        
        if (Time.timeScale == 0f)
        {
            return;
        }

        if (competitionoController.CanRun || CompetitionControllerTrack.Instance.IsInLastCountdownStage)
        {
            if (inputDetector.isLeftButtonTurn == isLeftButton || inputDetector.isLeftButtonTurn == null)
            {
                if (inputDetector.CurrentTouchData == null)
                {
                    inputDetector.CurrentTouchData = eventData;
                }
                
                // Only the stored pointer counts, so one finger dragged across both zones keeps
                // running while a second finger's enter is ignored.
                if (inputDetector.CurrentTouchData != null && eventData.pointerId == inputDetector.CurrentTouchData.pointerId)
                {
                    playerController.OnButtonClicked(isLeftButton);

                    if (isLeftButton)
                    {
                        inputDetector.RightArea.SetPressable();
                        inputDetector.LeftArea.SetUnpressable();
                    }
                    else
                    {
                        inputDetector.LeftArea.SetPressable();
                        inputDetector.RightArea.SetUnpressable();
                    }

                    AudioController.Instance.PlayStamp();
                    // Turn trace: with no turn set, a left press sets the turn to false, so a
                    // further left press is ignored until the right zone is pressed.
                    inputDetector.isLeftButtonTurn = !isLeftButton;
                }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Time.timeScale == 0f)
        {
            return;
        }

        if (competitionoController.CanRun || CompetitionControllerTrack.Instance.IsInLastCountdownStage)
        {
            // Unlike entering, a press down needs no pointer match.
            if (inputDetector.isLeftButtonTurn == isLeftButton || inputDetector.isLeftButtonTurn == null)
            {
                playerController.OnButtonClicked(isLeftButton);

                if (isLeftButton)
                {
                    inputDetector.RightArea.SetPressable();
                    inputDetector.LeftArea.SetUnpressable();
                }
                else
                {
                    inputDetector.LeftArea.SetPressable();
                    inputDetector.RightArea.SetUnpressable();
                }
                AudioController.Instance.PlayStamp();
                inputDetector.isLeftButtonTurn = !isLeftButton;
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Clearing the stored touch lets the next enter adopt a new pointer.
        if (inputDetector.CurrentTouchData != null)
        {
            inputDetector.CurrentTouchData = null;
        }
    }

    public void SetPressable()
    {
        // Grows the zone from its current size to 255 by 255 over 0.05 s. The shrinking loop is
        // cancelled first so the two loops do not fight.
        startTime = Time.time;
        image.color = pressedColor;
        baseSize = buttonTransform.sizeDelta;
        StopUnscalingObject();
        InvokeRepeating("ScaleObject", 0, Time.deltaTime);
    }

    public void SetUnpressable()
    {
        // Shrinks to 230 by 230 the same way, after cancelling any grow loop.
        startTime = Time.time;
        image.color = normalColor;
        baseSize = buttonTransform.sizeDelta;
        StopScalingObject();
        InvokeRepeating("UnscaleObject", 0, Time.deltaTime);
    }

    private void ScaleObject()
    {
        LerpScale(baseSize, maxSize, durationTime);
    }

    private void StopScalingObject()
    {
        CancelInvoke("ScaleObject");
    }

    private void UnscaleObject()
    {
        LerpScale(baseSize, minSize, durationTime);
    }

    private void StopUnscalingObject()
    {
        CancelInvoke("UnscaleObject");
    }

    private void LerpScale(Vector2 baseSize, Vector2 targetSize, float duration)
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / duration;
        buttonTransform.sizeDelta = Vector2.Lerp(baseSize, targetSize, percentageProgress);
    }
}
