/*
 * Shows the swimming race UI in a single-player or two-player layout, chosen from
 * GameState.Is2PlayerGame, and fills in timers and speed gauges for one or both swimmers. SetUI
 * turns on the matching panel and slides it in; the speed gauges move a step at a time toward a
 * value mapped from normalized speed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UISwimming : UICompetition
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
            // N3 keeps three decimals, so 12.3456 shows as 12.346s.
            timerTextP1.text = timeP1.ToString("N3") + "s";
            timerTextP2.text = timeP2.ToString("N3") + "s";
        }
        else
        {
            timerText.text = timeP1.ToString("N3") + "s";
        }
    }

    /// <summary>
    /// The layout here follows the is2PlayerGame argument, not GameState, so a value that disagrees
    /// with SetUI's choice fills a gauge on the hidden panel.
    /// </summary>
    public override void SetSpeedometer(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2)
    {
        if (is2PlayerGame)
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

    void FillImage(float normalizedSpeed, Image speedometerFillImage)
    {
        // Maps normalized speed 0 to 1 onto a fill of 0.04 to 0.36; a speed of 0.5 targets 0.2.
        float target = (0.32f * normalizedSpeed) + 0.04f;

        // Moves toward the target in visible notches of 1/40. With a fill of 0.1 and a target of
        // 0.2, it moves to 0.125.
        speedometerFillImage.fillAmount = GaugeStep(speedometerFillImage.fillAmount, target);
    }

    /// <summary>
    /// Plays on the same panel SetUI activated, since both read GameState.Is2PlayerGame.
    /// </summary>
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
