/*
 * One element of the swipe strip: its sibling index sets its place in the hiding order, it turns
 * transparent and reports a swipe when entered in order, and SetNormal brings back the color it
 * had at Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SwimmingSwipingPanelElementController : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
	SwimmingSwipingPanelController swimmingSlidingPanelController;

	private Color hiddenColor = new Color(0, 0, 0, 0);

	private Color normalColor;
	private Image image;
	private bool isHidden;
	private int myIndex;

	public bool IsHidden
	{
		get
		{
			return isHidden;
		}
		set
		{
			isHidden = value;
		}
	}

	void Awake()
	{
		swimmingSlidingPanelController = GetComponentInParent<SwimmingSwipingPanelController>();
		image = GetComponent<Image>();
		normalColor = image.color;
		myIndex = transform.GetSiblingIndex();
	}
	
	public void OnPointerEnter(PointerEventData eventData)
	{
		// Entering hides this shown element and counts as a swipe only when all earlier elements are
		// already hidden.
		if (!isHidden && swimmingSlidingPanelController.CheckHidingPossibility(myIndex))
		{
			image.color = hiddenColor;
			isHidden = true;
			swimmingSlidingPanelController.CallOnSwipe();
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
        // Pressing on the first element hides it without reporting a swipe, so the next element
        // then passes the order check.
        if (myIndex == 0)
		{
			image.color = hiddenColor;
			isHidden = true;
		}
	}

	public void SetNormal()
	{
		image.color = normalColor;
	}
}
