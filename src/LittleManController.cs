/*
 * Moves a UI figure sideways. Run subtracts speed from its anchored x on each periodic tick for
 * the given duration, so a negative speed moves it right.
 */
using UnityEngine;
using MovementEffects;

public class LittleManController : MonoBehaviour
{
    private RectTransform rectTransform;

    private void Start()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void Run(float speed, float duration)
    {
        Timing.CallPeriodically(duration, Time.deltaTime, () =>
        {
            rectTransform.anchoredPosition -= new Vector2(speed, 0);
        });
    }
}
