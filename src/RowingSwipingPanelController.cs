/*
 * Runs the swipe strip that sits on this object's parent. Its cells report in-order hovers, which
 * it forwards as swipes to the RowingPanelSupervisor above. It also animates the parent's scale
 * and tint between a swiping look and a highlighted look. The supervisor calls SetOnSwiping when a
 * run starts and SetHighlighted when it resets, while pointer up or exit on the strip switches
 * boosting off and lifts the input block. Scaling runs as an InvokeRepeating loop that eases over
 * 0.05 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RowingSwipingPanelController : MonoBehaviour, IEventSystemHandler, IPointerUpHandler, IPointerExitHandler
{
    private RowingPanelSupervisor panelSupervisor;

    private Image image;
    private Transform slidingTransform;
    /// <summary>
    /// Filled in Awake in hierarchy order, and cells index it by their sibling index.
    /// </summary>
    private List<RowingSwipingPanelElementController> slidingPanelElements = new List<RowingSwipingPanelElementController>();
    private Color normalColor = new Color(1f, 1f, 1f, 0.3f);
    private Color highlightedColor = new Color(1f, 1f, 1f, 0.7f);

    private float startTime;
    private float timeSinceStarted;
    private float percentageProgress;
    private float durationTime = 0.05f;

    private Vector3 minScale = Vector3.one;
    private Vector3 maxScale = new Vector3(1.05f, 1.05f, 1.05f);
    private Vector3 baseScale;

    [HideInInspector]
    public bool isInputBlocked;

    private void Awake()
    {
        slidingTransform = transform.parent;
        slidingPanelElements.AddRange(GetComponentsInChildren<RowingSwipingPanelElementController>());
        panelSupervisor = transform.parent.GetComponentInParent<RowingPanelSupervisor>();
        image = transform.parent.GetComponent<Image>();
    }

    public bool CheckHidingPossibility(int elementIndex)
    {
        if(isInputBlocked)
        {
            return false;
        }
        // A cell may hide only when every cell before it is already hidden. For index 2, cells 1
        // and 0 are checked, and index 0 passes whenever input is not blocked.
        var possibile = true;
        if(elementIndex > 0)
        {
            for(var i = elementIndex - 1; i >= 0; i--)
            {
                if(!slidingPanelElements[i].IsHidden)
                {
                    possibile = false;
                    break;
                }
            }
        }
        return possibile;
    }

    public void CallOnSwipe()
    {
        // Boosting must be switched on before OnSwipe, because OnSwipe counts a swipe only while
        // boosting is on.
        panelSupervisor.ChangeBoosting(true);
        panelSupervisor.OnSwipe();
    }

    public void SetOnSwiping()
    {
        image.color = normalColor;
        // Cancels the opposite animation so only one loop drives the scale. The value of
        // Time.deltaTime at call time sets how often the loop repeats.
        StopScalingObject();
        startTime = Time.time;
        baseScale = slidingTransform.localScale;
        InvokeRepeating("UnscaleObject", 0, Time.deltaTime);
    }

    public void SetHighlighted()
    {
        image.color = highlightedColor;
        StopUnscalingObject();
        startTime = Time.time;
        baseScale = slidingTransform.localScale;
        InvokeRepeating("ScaleObject", 0, Time.deltaTime);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        panelSupervisor.ChangeBoosting(false);
        // Leaving the strip also reshows every cell, which lifting the pointer does not.
        StartCoroutine(RestoreAllElements());
        isInputBlocked = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        panelSupervisor.ChangeBoosting(false);
        isInputBlocked = false;
    }

    public IEnumerator RestoreAllElements()
    {
        // All flags clear at once so cells can hide again right away, while colors come back last
        // to first, 0.025 s apart. With four cells, the last color returns after 0.075 s.
        for (var i = slidingPanelElements.Count - 1; i >= 0; i--)
        {
            slidingPanelElements[i].IsHidden = false;
        }
        for (var i = slidingPanelElements.Count - 1; i >= 0; i--)
        {
            slidingPanelElements[i].SetNormal();
            yield return new WaitForSeconds(0.025f);
        }
    }
    
    private void ScaleObject()
    {
        LerpScale(baseScale, maxScale, durationTime);
    }
    
    private void StopScalingObject()
    {
        CancelInvoke("ScaleObject");
    }

    private void UnscaleObject()
    {
        LerpScale(baseScale, minScale, durationTime);
    }

    private void StopUnscalingObject()
    {
        CancelInvoke("UnscaleObject");
    }

    /// <summary>
    /// Eases from the scale at the start of the loop to the target over the duration, then holds the
    /// target, as Lerp clamps.
    /// </summary>
    private void LerpScale(Vector3 baseScale, Vector3 targetScale, float duration)
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / duration;
        slidingTransform.localScale = Vector3.Lerp(baseScale, targetScale, percentageProgress);
    }
}
