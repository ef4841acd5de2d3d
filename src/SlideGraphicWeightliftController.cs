/*
 * Handles one of two alternating tap zones for weightlifting, and registers itself in a shared
 * InputDetectorWeightlift as its left or right area at Awake. A tap, or a finger sliding into the
 * zone, counts while the competition controller reports that tapping is allowed. It also needs
 * this side's turn, or no turn set yet. A counted press goes to the weightlifting controller's
 * ButtonClick with the side. It then brightens and grows the opposite zone, dims and shrinks this
 * one, plays a stamp sound and passes the turn.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlideGraphicWeightliftController : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerEnterHandler
{
	[SerializeField] private InputDetectorWeightlift inputDetector;

	public CompetitionControllerWeightlifting competitonControllerWeightlift;

	private RectTransform buttonTransform;

	private Image image;

	[SerializeField] private bool isLeftButton; 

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
        // The first pointer to enter is stored, even while the game is paused, giving later enters
        // a pointer to match.
        if (inputDetector.CurrentTouchData == null)
        {
            inputDetector.CurrentTouchData = eventData;
        }
        
        if (Time.timeScale == 0f)
        {
            return;
        }

        if (competitonControllerWeightlift.GetCanTap())
        {
            if (inputDetector.isLeftButtonTurn == isLeftButton || inputDetector.isLeftButtonTurn == null)
            {
                if (inputDetector.CurrentTouchData == null)
                {
                    inputDetector.CurrentTouchData = eventData;
                }
                
                // Only the stored pointer triggers, so dragging one finger across the zones keeps
                // lifting while a second finger's enter is ignored.
                if (inputDetector.CurrentTouchData != null && eventData.pointerId == inputDetector.CurrentTouchData.pointerId)
                {
                    CompetitionControllerWeightlifting.Instance.ButtonClick(isLeftButton);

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
                    // The turn goes to the other side: after a right press the turn is true, so
                    // only the left zone can count next.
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

        if (competitonControllerWeightlift.GetCanTap())
        {
            // A press down counts without checking the pointer id.
            if (inputDetector.isLeftButtonTurn == isLeftButton || inputDetector.isLeftButtonTurn == null)
            {
                CompetitionControllerWeightlifting.Instance.ButtonClick(isLeftButton);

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
        // Eases the zone from its current size to 255 by 255 within 0.05 s, after stopping any
        // shrink loop.
        startTime = Time.time;
        image.color = pressedColor;
        baseSize = buttonTransform.sizeDelta;
        StopUnscalingObject();
        InvokeRepeating("ScaleObject", 0, Time.deltaTime);
    }

    public void SetUnpressable()
    {
        // Eases down to 230 by 230 the same way, after stopping any grow loop.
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

    /// <summary>
    /// The Vector2 sizes pass through Vector3 with z as zero, and assigning the result back to
    /// sizeDelta drops z.
    /// </summary>
    private void LerpScale(Vector3 baseSize, Vector3 targetSize, float duration)
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / duration;
        buttonTransform.sizeDelta = Vector3.Lerp(baseSize, targetSize, percentageProgress);
    }
}
