/*
 * Race HUD with one layout for a single player and one for two players. SetUI activates the layout
 * that matches GameState.Is2PlayerGame and slides it in, SetTimer writes the times, and
 * SetSpeedometer steps a player's gauge toward the current speed through UICompetition.GaugeStep.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI100M : UICompetition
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
            // N3 gives three decimals with the current culture's separators, so 9.5812 becomes
            // "9.581s".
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
        // Picks the gauge from the is2PlayerGame argument, not from GameState.
        if(is2PlayerGame)
        {
            if (isPlayer2)
            {
                FillImage(normalizedSpeed, speedometerFillP2);
            }
            else
            {
                FillImage(normalizedSpeed, speedometerFillP1);
            }
        }
        else
        {
            FillImage(normalizedSpeed, speedometerFill);
        }
    }

    private void FillImage(float normalizedSpeed, Image speedometerFillImage)
    {
        // Maps speed 0..1 onto fill 0.04..0.36, so speed 0.5 gives 0.20. From an empty 0.04 gauge,
        // GaugeStep moves a tenth of the gap but at least 0.025, reaching 0.065, which then snaps
        // to 0.075.
        float fillAmount = normalizedSpeed * (0.36f - 0.04f) + 0.04f;

        // eases toward it in 40 discrete steps
        speedometerFillImage.fillAmount = GaugeStep(speedometerFillImage.fillAmount, fillAmount);
    }

    public override void SlideIn()
    {
        if(!GameState.Is2PlayerGame)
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
