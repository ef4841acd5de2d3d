/*
 * Clickable locker. Presses made while the counter is below 3 show the knocked sprite, nudge the
 * locker 5 units right and play a tap. The counter rises on every press. A release with the
 * counter below 3 undoes the sprite and nudge. The release after the third press instead opens the
 * doors, shows the jaguar, plays the open sound and queues the close sound. After that, input is
 * ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LockerEasterEgg : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private int clicksCounter = 0;
    private bool clicksBlocked = false;
    private Image doorsImage;

    [SerializeField] private Animator doorsAC;
    [SerializeField] private GameObject nakedMan;
    [SerializeField] private GameObject jaguar;

    [SerializeField] private RectTransform lockerRectTransform;

    [SerializeField] private Sprite DoorsNormal;
    [SerializeField] private Sprite DoorsKnocked;
    private void Awake()
    {
        doorsImage = doorsAC.gameObject.GetComponent<Image>();
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!clicksBlocked)
        {
            OnLockerPointerDown();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!clicksBlocked)
        {
            OnLockerPointerUp();
        }
    }

    private void OnLockerPointerDown()
    {
        // Trace: presses 1 to 3 see counter values 0, 1 and 2 here, and each leaves the counter
        // one higher.
        if (clicksCounter < 3)
        {
            doorsImage.sprite = DoorsKnocked;
            lockerRectTransform.anchoredPosition += new Vector2(5, 0);
            AudioController.Instance.PlayLockerTap();
        }
        clicksCounter++;
    }

    private void OnLockerPointerUp()
    {
        // After presses 1 and 2 the counter is 1 or 2, so the nudge is undone. After press 3 it is
        // 3, so the else branch runs and the knocked sprite and offset stay.
        if (clicksCounter < 3)
        {
            doorsImage.sprite = DoorsNormal;
            lockerRectTransform.anchoredPosition -= new Vector2(5, 0);
        }
        else
        {
            doorsAC.enabled = true;
            doorsAC.SetTrigger("Open");
            jaguar.SetActive(true);
            // Blocking input here also stops the counter from growing further.
            clicksBlocked = true;
            AudioController.Instance.PlayLockerOpen();
            // Invoke finds LockerCloseSound by its string name.
            Invoke("LockerCloseSound", 1.85f);
        }
    }

    private void LockerCloseSound()
    {
        AudioController.Instance.PlayLockerClose();
    }
}
