/*
 * Makes one cell of the swipe strip vanish when the pointer moves over it in order, and reports
 * each such hover to the parent strip as a swipe. The strip later calls SetNormal to show the cell
 * again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RowingSwipingPanelElementController : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerEnterHandler
{
    private RowingSwipingPanelController slidingPanel;
    private Image image;
    private Color normalColor;
    private Color hiddenColor = new Color(0f, 0f, 0f, 0f);
    private bool isHidden;
    public bool IsHidden
    {
        get { return isHidden; }
        set { isHidden = value; }
    }

    private int myIndex;

    private void Awake()
    {
        slidingPanel = GetComponentInParent<RowingSwipingPanelController>();
        image = GetComponent<Image>();
        // The starting tint is kept so SetNormal can restore it, and the sibling index gives the
        // cell's place in the order.
        normalColor = image.color;
        myIndex = transform.GetSiblingIndex();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hovering hides a shown cell and counts a swipe only in order; the first cell is hidden on
        // pointer down without a swipe.
        if(!isHidden && slidingPanel.CheckHidingPossibility(myIndex))
        {
            image.color = hiddenColor;
            isHidden = true;
            slidingPanel.CallOnSwipe();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // This path skips CheckHidingPossibility, so cell 0 hides here even while the strip blocks
        // input.
        if(myIndex == 0)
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
