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

    /// <summary>
    /// A speed gauge's next fill on its way to the target: 10% of the gap, but at least one step,
    /// snapped to steps of 1/40, so it settles on the step nearest the target.
    /// </summary>
    protected static float GaugeStep(float fill, float target)
    {
        return Mathf.RoundToInt(Mathf.Lerp(fill, target, Mathf.Max(0.1f, 0.025f / Mathf.Abs(target - fill))) * 40f) / 40f;
    }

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
