/*
 * A bonus card: Show activates it, triggers its show animation and makes its button clickable,
 * Collect plays the collect animation and disables clicks, and Hide deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIBonus : MonoBehaviour
{
    public Animator anim;
    public Button button;
    public TextMeshProUGUI bonusText;

    public void Show()
    {
        gameObject.SetActive(true);
        anim.SetTrigger("Show");
        button.interactable = true;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        button.interactable = false;
    }

    public void Collect()
    {
        anim.SetTrigger("Collect");
        button.interactable = false;
    }
}
