/*
 * Drives a strip of swipe elements: each element asks CheckHidingPossibility before hiding, and a
 * successful hide calls CallOnSwipe, which turns boosting on in the parent SwimmingPanelSupervisor
 * and reports the swipe. Releasing or leaving the strip turns boosting off and clears
 * isInputBlocked, and leaving also restores every element. The parent transform and its Image are
 * the visual target: SetHighlighted and SetOnSwiping recolor it and start a repeating invoke that
 * lerps its scale toward 1.05 or 1.0, each cancelling the other's invoke first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SwimmingSwipingPanelController : MonoBehaviour, IPointerUpHandler, IPointerExitHandler
{
	SwimmingPanelSupervisor swimmingGroupPanelController;

	/// <summary>
	/// Public so other code can stop elements from hiding; while it is true, CheckHidingPossibility
	/// refuses every element.
	/// </summary>
	[HideInInspector] public bool isInputBlocked;

	private List<SwimmingSwipingPanelElementController> slidingPanelElements = new List<SwimmingSwipingPanelElementController>();
	private Color normalColor = new Color(1f, 1f, 1f, 0.3f);
	private Color highlightedColor = new Color(1f, 1f, 1f, 0.7f);

	private Image image;
	private Transform slidingTransform;

	private float durationTime = 0.05f;
	private float startTime;
	private float timeSinceStarted;
	private float percentageProgress;

	private Vector3 minScale = Vector3.one;
	private Vector3 maxScale = new Vector3(1.05f, 1.05f, 1.05f);
	private Vector3 baseScale;

	private void Awake()
	{
		slidingTransform = transform.parent;
		slidingPanelElements.AddRange(transform.GetComponentsInChildren<SwimmingSwipingPanelElementController>());
		swimmingGroupPanelController = transform.parent.GetComponentInParent<SwimmingPanelSupervisor>();
		image = transform.parent.GetComponent<Image>();
	}

	/// <summary>
	/// Allows hiding only in order: the result is true when every element listed before
	/// elementIndex is already hidden, so index 0 passes unless input is blocked.
	/// </summary>
	public bool CheckHidingPossibility(int elementIndex)
	{
		if (isInputBlocked)
			return false;

		bool result = true;

		if (elementIndex > 0)
		{
			for (int i = elementIndex - 1; i >= 0; i--)
			{
				if (!slidingPanelElements[i].IsHidden)
				{
					result = false;
					break;
				}
			}
		}
		return result;
	}

	public void CallOnSwipe()
	{
        swimmingGroupPanelController.ChangeBoosting(true);
		swimmingGroupPanelController.OnSwipe();
    }

	public void SetOnSwiping()
	{
        image.color = normalColor;
        StopScalingObject();
        startTime = Time.time;
        baseScale = slidingTransform.localScale;
        // The repeat interval is the frame time at this call. Vector3.Lerp clamps progress at 1,
        // so the scale reaches 1.0 after 0.05 s and is held there until SetHighlighted cancels
        // this invoke.
        InvokeRepeating("UnscaleObject", 0f, Time.deltaTime);
	}

	public void SetHighlighted()
	{
		image.color = highlightedColor;
		StopUnscalingObject();
		startTime = Time.time;
		baseScale = slidingTransform.localScale;
		InvokeRepeating("ScaleObject", 0f, Time.deltaTime);
	}

	public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
	{
		swimmingGroupPanelController.ChangeBoosting(false);
		StartCoroutine(RestoreAllElements());
		isInputBlocked = false;
	}

	public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
	{
        swimmingGroupPanelController.ChangeBoosting(false);
        isInputBlocked = false;
	}

	/// <summary>
	/// Clears every hidden flag at once, so hiding works again immediately. It then restores colors
	/// from last to first, 0.025 s apart, so four elements finish in 0.1 s.
	/// </summary>
	public IEnumerator RestoreAllElements()
	{
		for (int i = slidingPanelElements.Count - 1; i >= 0; i--)
		{
			slidingPanelElements[i].IsHidden = false;
		}
		for (int i = slidingPanelElements.Count - 1; i >= 0; i--)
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

	void LerpScale(Vector3 baseScale, Vector3 targetScale, float duration)
	{
		timeSinceStarted = Time.time - startTime;
		percentageProgress = timeSinceStarted / duration;

		slidingTransform.localScale = Vector3.Lerp(baseScale, targetScale, percentageProgress);
	}
}
