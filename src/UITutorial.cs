/*
 * Opens a tutorial panel for one discipline, filling its title and info text from the discipline
 * data and showing that discipline's tutorial object. When opened with playAfterClose the Play
 * button is shown and the background moves to posPlay; otherwise the background sits at posClose
 * and Play is hidden. ButtonPlay hands off to the discipline-selection panel to load the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UITutorial : MonoBehaviour
{
    public UIPanelSelectDiscipline uiSelectDiscipline;
    public TextMeshProUGUI titleText;
    public TextMeshProUGUI infoText;
    public GameObject tutSprint;
    public GameObject tutWeightlifting;
    public GameObject tutJavelin;
    public GameObject tutSwimming;
    public GameObject tutHurdles;
    public GameObject tutLongJump;
    public GameObject tutMiddleDistanceRunning;
    public GameObject tutRowing;
    public GameObject tutPoleVault;
    public GameObject play;
    public RectTransform bgRect;
    public Vector2 posPlay;
    public Vector2 posClose;

    bool playAfterClose;

    /// <summary>
    /// Layout is set before the object is activated, and the listed tutorials are hidden before the
    /// matching one is shown, so the one from a previous opening is cleared.
    /// </summary>
    public void Open(Discipline disc, bool playAfterClose)
    {
        this.playAfterClose = playAfterClose;
        SetPlayAfterClose();
        gameObject.SetActive(true);

        // ResourcesHolder supplies the name and description for the discipline.
        DisciplineScriptable disciplineData = ResourcesHolder.Instance.GetDisciplineData(disc);
        titleText.text = disciplineData.DisciplineName;
        infoText.text = disciplineData.DisciplineInfo;

        HideAllTutorials();

        ShowTutorial(disc);
    }

    void SetPlayAfterClose()
    {
        if (playAfterClose)
        {
            play.SetActive(true);
            bgRect.anchoredPosition = posPlay;
        }
        else
        {
            play.SetActive(false);
            bgRect.anchoredPosition = posClose;
        }
    }

    void HideAllTutorials()
    {
        tutSprint.SetActive(false);
        tutWeightlifting.SetActive(false);
        tutJavelin.SetActive(false);
        tutSwimming.SetActive(false);
        tutHurdles.SetActive(false);
        tutLongJump.SetActive(false);
        tutMiddleDistanceRunning.SetActive(false);
        tutRowing.SetActive(false);
    }

    void ShowTutorial(Discipline disc)
    {
        switch (disc)
        {
            case Discipline.Sprint:
                tutSprint.SetActive(true);
                break;
            case Discipline.Weightlifting:
                tutWeightlifting.SetActive(true);
                break;
            case Discipline.Javelin:
                tutJavelin.SetActive(true);
                break;
            case Discipline.Swimming:
                tutSwimming.SetActive(true);
                break;
            case Discipline.Hurdles:
                tutHurdles.SetActive(true);
                break;
            case Discipline.LongJump:
                tutLongJump.SetActive(true);
                break;
            case Discipline.MiddleDistanceRunning:
                tutMiddleDistanceRunning.SetActive(true);
                break;
            case Discipline.Rowing:
                tutRowing.SetActive(true);
                break;
            case Discipline.PoleVault:
                tutLongJump.SetActive(true);
                break;
            // An unlisted discipline logs an error and leaves the tutorials hidden.
            default:
                Debug.LogError("INCORRECT DISCIPLINE");
                break;
        }
    }

    /// <summary>
    /// Only hides the panel; nothing is loaded and playAfterClose is kept until the next Open.
    /// </summary>
    public void ButtonClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Scene loading goes through the selection panel.
    /// </summary>
    public void ButtonPlay()
    {
        uiSelectDiscipline.LoadDisciplineScene();
    }
}
