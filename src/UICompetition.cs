using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base for each race's display. Subclasses supply the timer and speed meter; the buttons are
/// shared.
/// </summary>
public abstract class UICompetition : MonoBehaviour
{
    public abstract void SetUI();
    public abstract void SetTimer(float timeP1, float timeP2);
    public abstract void SetSpeedometer(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2);

    #region Buttons

    public virtual void ButtonGameOverRetry()
    {
        // Reloads the current scene by build index to restart the race.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public virtual void ButtonGameOverHome()
    {
        // Scene 0 is the main menu.
        SceneManager.LoadScene(0);
        AudioController.Instance.PlayMusicMainMenu();
    }

    public virtual void ButtonPause()
    {
        UIPause.Instance.PauseGame();
    }

    #endregion

    public virtual void SlideIn()
    {

    }

    public virtual void SlideOut()
    {

    }
}
