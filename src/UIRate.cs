/*
 * Rating prompt shown after a game ends. Show remembers whether the player was heading home or
 * retrying, and closing the prompt with either button carries that choice on to UIGameOver. Rating
 * first marks "Rated" in Prefs and opens the store page.
 */
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class UIRate : MonoBehaviour
{
    public UIGameOver uiGameOver;

    public TextMeshProUGUI rateTextMesh;

	private bool goHome;

    public void Show(bool goHome)
    {
	    this.goHome = goHome;
        rateTextMesh.text = SetText();
        gameObject.SetActive(true);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
	    if (goHome)
	    {
		    uiGameOver.ButtonHome();
	    }
	    else
	    {
		    uiGameOver.ButtonRetry();
	    }
    }

    public void ButtonRate()
    {
        Prefs.SetBool("Rated", true);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ixbedor.olimpiagames2016");
        // Invoke looks Hide up by its name string, so the method must keep that name.
        Invoke("Hide", 0.5f);
    }

    public string SetText()
    {
        return "IF YOU ARE ENJOYING SPORTS HERO PLEASE SUPPORT US BY RATING OUR GAME ON THE GOOGLE PLAY STORE.\nTHANKS!";
    }

    public void ButtonLater()
    {
        Hide();
    }
}
