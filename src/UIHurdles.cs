/*
 * Race HUD with separate single-player and two-player layouts. SetUI, SetTimer and the slide
 * animations choose a layout by GameState.Is2PlayerGame, while SetSpeedometer uses its own
 * is2PlayerGame argument.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIHurdles : UICompetition
{
    [Header("Single Player")]
    public GameObject panelSingle;
    public Animator panelSingleAnim;
    public TextMeshProUGUI timerText;
    public Image speedometerFill;

    [Header("Double Player")]
    public GameObject panelDouble;
    public Animator panelDoubleAnim;
    public TextMeshProUGUI timerTextP1;
    public TextMeshProUGUI timerTextP2;
    public Image speedometerFillP1;
    public Image speedometerFillP2;

    public override void SetUI()
    {
        if (GameState.Is2PlayerGame)
        {
            panelSingle.SetActive(false);
            panelDouble.SetActive(true);
        }
        else
        {
            panelSingle.SetActive(true);
            panelDouble.SetActive(false);
        }

        SlideIn();
    }

    public override void SetTimer(float timeP1, float timeP2)
    {
        if (GameState.Is2PlayerGame)
        {
            // Times show three decimals, so 12.3456 becomes "12.346s".
            timerTextP1.text = timeP1.ToString("N3") + "s";
            timerTextP2.text = timeP2.ToString("N3") + "s";
        }
        else
        {
            timerText.text = timeP1.ToString("N3") + "s";
        }
    }

    public override void SetSpeedometer(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2)
    {
        // Speed 0 gives 0.04 and speed 1 gives 0.36. Near the top, GaugeStep from 0.35 toward 0.36
        // lerps all the way, but 14.4 fortieths snaps down to 14, so the gauge settles at 0.35.
        float fillAmount = normalizedSpeed * (0.36f - 0.04f) + 0.04f;

        // Each player's gauge in a two-player race, else the single one.
        Image speedometerFillImage = !is2PlayerGame ? speedometerFill : isPlayer2 ? speedometerFillP2 : speedometerFillP1;

        // eases toward it in 40 discrete steps
        speedometerFillImage.fillAmount = GaugeStep(speedometerFillImage.fillAmount, fillAmount);
    }

    public override void SlideIn()
    {
        if (!GameState.Is2PlayerGame)
            panelSingleAnim.Play("SlideIn");
        else
            panelDoubleAnim.Play("SlideIn");
    }

    public override void SlideOut()
    {
        if (GameState.Is2PlayerGame)
            panelDoubleAnim.Play("SlideOut");
        else
            panelSingleAnim.Play("SlideOut");
    }
}
