/*
 * Fills an attempt header panel when it starts. It shows the current discipline's logo and name
 * from ResourcesHolder, and an attempt counter only inside a technical CompetitionControllerTrack.
 * It also colors medals up to the saved mastery level and tints the backgrounds for whichever
 * player's turn ResultHolder reports. SetUI runs the whole sequence and ends with SetColor, so
 * calling it again refreshes every part.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class AttemptInfoController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI disciplineNameText = null;
    [SerializeField]
    private Image disciplineIcon = null;
    [SerializeField]
    private TextMeshProUGUI attemptText = null;
    [SerializeField]
    private List<Image> Medals = null;
    [SerializeField]
    private Material GrayScaleMaterial = null;
    [SerializeField]
    private GameObject attemptGroup = null;
    [SerializeField]
    private Image backgroundTop = null;
    [SerializeField]
    private Image backgroundMid = null;
    [SerializeField]
    private Image backgroundBottom = null;
    [SerializeField]
    private Color backgroundColorP1;
    [SerializeField]
    private Color backgroundColorP1Alpha;
    [SerializeField]
    private Color backgroundColorP2;
    [SerializeField]
    private Color backgroundColorP2Alpha;
    // Use this for initialization
    void Start()
    {
        SetUI();
    }

    /// <summary>
    /// Public so the panel can be refreshed after Start, for example when the attempt number or
    /// turn changes.
    /// </summary>
    public void SetUI()
    {
        disciplineIcon.sprite = ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).DisciplineLogo;
        disciplineNameText.text = ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).DisciplineName;

        // The null check lets the panel work in scenes with no CompetitionControllerTrack; there,
        // as in a non-technical track, the attempt group is hidden.
        if (CompetitionControllerTrack.Instance != null && CompetitionControllerTrack.Instance.isTechnical)
        {
            attemptText.text = "ATTEMPT " + ResultHolder.Instance.CurrentAttempt;
            attemptGroup.SetActive(true);
        }
        else
        {
            attemptGroup.SetActive(false);
        }

        // Clearing a medal's material drops whatever material it had, such as a gray-scale one, so
        // the first N medals show in full color; with mastery 3, Medals[0] to Medals[2] change.
        // Nothing here puts a material back on a medal.
        for (int i = 0; i < Prefs.GetMasteryLevel(GameState.CurrentDiscipline); i++)
        {
            Medals[i].material = null;
        }

        SetColor();
    }

    private void SetColor()
    {
        // Top and bottom take the player's solid color while the middle strip takes that player's
        // alpha variant.
        if (ResultHolder.Instance.P1Turn)
        {
            backgroundTop.color = backgroundColorP1;
            backgroundBottom.color = backgroundColorP1;
            backgroundMid.color = backgroundColorP1Alpha;
        }
        else
        {
            backgroundTop.color = backgroundColorP2;
            backgroundBottom.color = backgroundColorP2;
            backgroundMid.color = backgroundColorP2Alpha;
        }
    }
}
