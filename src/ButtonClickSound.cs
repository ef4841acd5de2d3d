/*
 * Plays the shared button click sound whenever the Button on the same GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickSound : MonoBehaviour
{
    Button btn;
    // Use this for initialization
    void Awake()
    {
        // Needs a Button component on this object; the listener is added once, in Awake.
        btn = GetComponent<Button>();
        btn.onClick.AddListener(delegate {
            ClickSound();
        });
    }

    void ClickSound()
    {
        AudioController.Instance.PlayButtonClick();
    }
}
