/*
 * Flies an icon from a start point to a target along a quadratic curve bent to a random side. The
 * motion is paced by moveCurve over one second of unscaled time, so it keeps moving when the time
 * scale is zero. On arrival an experience icon adds one experience and destroys itself, while a
 * medal plays a sound, pulses to 1.4 times its size and back, and is then destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MovementEffects;

public class UIFlyingItem : MonoBehaviour
{
    public RectTransform rect;
    public AnimationCurve moveCurve;

    public Sprite medal;
    public Sprite trophy;

    private Vector2 from;
    private Vector2 middle;
    private Vector2 target;

    private float flyTime = 1f;
    private float timeFromStart;

    private bool isMedal;

    public void Fly(Vector2 from, Vector2 target, bool isMedal=false, int masteryLevel=0)
    {
        this.from = from;
        this.target = target;
        this.isMedal = isMedal;

        if (isMedal)
        {
            // Mastery level 6 or higher shows the trophy sprite instead of the medal.
            if (masteryLevel >= 6)
                GetComponent<Image>().sprite = trophy;
            else
                GetComponent<Image>().sprite = medal;
        }

        transform.position = from;

        Timing.RunCoroutine(FlyCoroutine());
    }

    IEnumerator<float> FlyCoroutine()
    {
        SetCurveMiddlePosition();

        while (timeFromStart < flyTime)
        {
            timeFromStart += Time.unscaledDeltaTime;
            float t = moveCurve.Evaluate(timeFromStart / flyTime);
            // Lerping between two lerps gives a point on the quadratic Bézier curve through from,
            // middle and target.
            Vector2 mid1 = Vector2.Lerp(from, middle, t);
            Vector2 mid2 = Vector2.Lerp(middle, target, t);
            Vector2 pos = Vector2.Lerp(mid1, mid2, t);

            transform.position = pos;

            yield return 0f;
        }

        if(!isMedal)
            ExperienceController.Instance.AddExperience(1);
        else
            AudioController.Instance.PlayExpAdded();

        if (!isMedal)
        {
            Destroy(gameObject);
            yield break;
        }
        
        timeFromStart = 0;
        while (timeFromStart < 0.1f)
        {
            timeFromStart += Time.unscaledDeltaTime;
            transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(1.4f, 1.4f, 1.4f), timeFromStart * 10f);
            yield return 0f;
        }
        timeFromStart = 0;
        while (timeFromStart < 0.1f)
        {
            timeFromStart += Time.unscaledDeltaTime;
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, timeFromStart * 10f);
            yield return 0f;
        }
        Destroy(gameObject);
    }

    private void SetCurveMiddlePosition()
    {
        middle = (from + target) / 2f;
        
        Vector2 diff = target - from;
        // dir is the route rotated 90 degrees at full length, so the control point shifts up to
        // 0.75 of the distance to either side. For example, from (0,0) to (4,0) with a roll of 2,
        // middle is (2,2) and the curve passes (2,1) halfway.
        Vector2 dir = new Vector2(-diff.y, diff.x);

        middle = (target + from) / 2f;

        middle += dir * 0.25f * Random.Range(-3f, 3f);
    }
}
