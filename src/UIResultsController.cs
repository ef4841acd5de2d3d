/*
 * Fills the results table from ResultHolder.CompetitionProcessData, with row i of the data going
 * to row i of resultsPrefabsData, then reveals the rows one after another. Each shown attempt is a
 * number above 0, "X" for -1, or "-" otherwise. Every row is first titled CPU, and the players'
 * rows are then relabelled and given their own backgrounds. ResetResults hides the rows and
 * restores the plain background that SetResults changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MovementEffects;

public class UIResultsController : MonoBehaviour
{
    [SerializeField]
    private List<UIResultData> resultsPrefabsData;
    [SerializeField]
    private Sprite p1Background;
    [SerializeField]
    private Sprite p2Background;
    [SerializeField]
    private Sprite normalBackground;

    private List<CharacterResultData> results;

    private Color p1Color = new Color(0.0f, 0.54f ,0.86f);
    private Color p2Color = new Color(0.98f, 0.32f, 0.09f);

    /// <summary>
    /// Sets the results on the table
    /// </summary>
    public void SetResults(bool isGameOver = false)
    {

        results = ResultHolder.Instance.CompetitionProcessData;

        // Only the attempts made so far are filled, and game over fills all three columns; each
        // row's Results list needs at least that many entries.
        var attempts = ResultHolder.Instance.CurrentAttempt;
        
        if (isGameOver)
        {
	        attempts = 3;
        }

        // resultsPrefabsData needs at least as many rows as results has entries.
        for (var i = 0; i < results.Count; i++)
        {
            resultsPrefabsData[i].Title.text = "CPU";
            for (var j = 0; j < attempts; j++)
            {
                // if greater than zero means is a distance from 0
                if (results[i].Results[j] > 0)
                {
                    resultsPrefabsData[i].Results[j].text = results[i].Results[j].ToString();
                }
                // if its negative is an "X", means was a foul
                else if (results[i].Results[j] == -1)
                {
                    resultsPrefabsData[i].Results[j].text = "X";
                }
                // else its a "-", wasnt a foul, but also no mark
                else
                {
                    resultsPrefabsData[i].Results[j].text = "-";
                }
            }

            resultsPrefabsData[i].Flag.sprite = ResourcesHolder.Instance.GetFlagForCountry(((Country)results[i].Country));
        }

        if (!GameState.Is2PlayerGame)
        {
            // The player rows overwrite the CPU title set in the loop; in two-player games rows
            // from index 2 on are hidden, so only rows 0 and 1 stay visible.
            resultsPrefabsData[ResultHolder.Instance.Player1Position].Title.text = "PLAYER 1";
            resultsPrefabsData[ResultHolder.Instance.Player1Position].Background.sprite = p1Background;
        }
        else
        {
            resultsPrefabsData[ResultHolder.Instance.Player1Position].Title.text = "PLAYER 1";
            resultsPrefabsData[ResultHolder.Instance.Player1Position].Background.sprite = p1Background;

            resultsPrefabsData[ResultHolder.Instance.Player2Position].Title.text = "PLAYER 2";
            resultsPrefabsData[ResultHolder.Instance.Player2Position].Background.sprite = p2Background;

            for (var i = 2; i < resultsPrefabsData.Count; i++)
            {
                resultsPrefabsData[i].gameObject.SetActive(false);
            }
        }

        Timing.RunCoroutine(DisplayResults());
    }

    public void ResetResults()
    {
        Debug.Log("ResetResults");
        // Assumes exactly four rows.
        for (var i = 0; i < 4; i++)
        {
            resultsPrefabsData[i].gameObject.SetActive(false);
        }

        for (var i = 0; i < 4; i++)
        {
            resultsPrefabsData[i].Background.sprite = normalBackground;
        }
    }
    private IEnumerator<float> DisplayResults()
    {
        // Rows appear 0.25 s apart; two-player games show only the first two.
        var count = results.Count;

        if (GameState.Is2PlayerGame)
        {
            count = 2;
            resultsPrefabsData[2].gameObject.SetActive(false);
            resultsPrefabsData[3].gameObject.SetActive(false);
        }

		for (var i = 0; i < count; i++)
        {
            resultsPrefabsData[i].gameObject.SetActive(true);

            yield return Timing.WaitForSeconds(0.25f);
        }
    }
}
