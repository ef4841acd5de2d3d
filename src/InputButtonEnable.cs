/*
 * Switches both input buttons together between a pressed look, scaled to 1.1 with 0.7 alpha, and a
 * resting look at normal scale with 0.3 alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputButtonEnable : MonoBehaviour
{
    public GameObject LeftButton;
    public GameObject RightButton;

    /// <summary>
    /// Both colors are white and differ only in alpha, so the Image tint changes opacity, not hue.
    /// </summary>
    private Color normalColor = new Color(1, 1, 1, 0.3f);
    private Color pressedColor = new Color(1, 1, 1, 0.7f);


    public void EnableButton()
    {
        LeftButton.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        RightButton.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        LeftButton.transform.GetComponent<Image>().color = pressedColor;
        RightButton.transform.GetComponent<Image>().color = pressedColor;
    }

    public void DisableButton()
    {
        Debug.Log("Disable Button");
        LeftButton.transform.localScale = new Vector3(1, 1, 1);
        RightButton.transform.localScale = new Vector3(1, 1, 1);
        LeftButton.GetComponent<Image>().color = normalColor;
        RightButton.GetComponent<Image>().color = normalColor;
    }
}
