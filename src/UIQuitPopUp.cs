/*
 * Quit confirmation: one button exits the application, the other hides the pop-up.
 */
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIQuitPopUp : MonoBehaviour
{

    public void ButtonQuit()
    {
        Application.Quit();
    }

    public void ButtonBack()
    {
        gameObject.SetActive(false);
    }
}
