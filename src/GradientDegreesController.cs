/*
 * Shows an angle gauge made of an arrow sprite chosen in 15-degree steps and rounded degree text.
 * It hides the gauge either at once or after a delay followed by a timed alpha fade. The hide path
 * chains two MovementEffects Timing handles through the fade field, first the delay and then the
 * periodic fade, so SetVisible can cancel whichever one is pending and restore full opacity.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MovementEffects;

public class GradientDegreesController : MonoBehaviour {
    [SerializeField]
    private Transform arrowTransform = null;

    [SerializeField]
    private TextMeshProUGUI degreesText = null;

    [SerializeField]
    private Image degreeSign = null;

    [SerializeField]
    private Image backgroundImage = null;

    [SerializeField]
    private Image baseImage = null;

    [SerializeField]
    private  Image arrowImage = null;

    private float startTime;
    private float timeSinceStarted;
    private float percentageProgress;
    private float currentAlpha;
    // The pending delay or fade of a hide, cancelled when the graph is shown again.
    private IEnumerator<float> fade;

    [SerializeField]
    private float fadeDelay = 1f;

    [SerializeField]
    private float fadeDuration = 1f;

    [SerializeField]
    private List<Sprite> arrowSprites=null;

    public void SetGraph(float angle)
    {
        // Each sprite covers 15 degrees: an angle of 47 gives 47 / 15 = 3.13, floored to index 3,
        // while the text shows 47.
        arrowImage.sprite = arrowSprites[Mathf.FloorToInt(angle/15f)];
        degreesText.text = Mathf.Round(angle).ToString();
    }

    public void SetGraphVisibility(bool isVisible, bool quickFadeOut = false)
    {
        if (isVisible)
        {
            SetVisible();
        }
        else if(!isVisible && quickFadeOut)
        {
            SetInvisible();
        }
        else
        {
            // Default hide: wait fadeDelay seconds, then CallFadeOut replaces this handle with the
            // fade itself.
            fade = Timing.CallDelayed(fadeDelay, () =>
            {
                CallFadeOut();
            });
        }    
    }

    private void SetVisible()
    {
        Timing.KillCoroutine(fade);
        degreesText.color = new Color(1, 1, 1, 1);
        degreeSign.color = new Color(1, 1, 1, 1);
        backgroundImage.color = Color.white;
        baseImage.color = Color.white;
        arrowImage.color = Color.white;

        gameObject.SetActive(true);
    }

    private void SetInvisible()
    {
        // The immediate hide also stops the angle-change audio loop, which the delayed fade path
        // does not do.
        gameObject.SetActive(false);
        AudioController.Instance.StopAngleChangeLoop();
    }

    private void CallFadeOut()
    {
        startTime = Time.time;
        // Runs FadeOut every Time.deltaTime seconds, as read when the fade starts, for
        // fadeDuration seconds, then deactivates the object.
        fade = Timing.CallPeriodically(fadeDuration, Time.deltaTime,delegate {
            FadeOut();
        },delegate {
            gameObject.SetActive(false);
        });
    }

    private void FadeOut()
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / fadeDuration;
        // Lerp clamps its factor, so with fadeDuration 1 the alpha is 0.75 after 0.25 s and stays
        // 0 past the end.
        currentAlpha = Mathf.Lerp(1f, 0f, percentageProgress);

        degreesText.color = new Color(1, 1, 1, currentAlpha);
        degreeSign.color = new Color(1, 1, 1, currentAlpha);
        backgroundImage.color = new Color(1, 1, 1, currentAlpha);
        arrowImage.color = new Color(1, 1, 1, currentAlpha);
        baseImage.color = new Color(1, 1, 1, currentAlpha);
    }
   
}
