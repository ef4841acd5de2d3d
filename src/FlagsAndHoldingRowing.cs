/*
 * Drives the rowing scene's start and finish flags. Sprites come from a list indexed by country,
 * and finish flags start hidden and are shown lane by lane. The two-player setup hides every other
 * lane's flags and holding figures.
 */
using System.Collections.Generic;
using UnityEngine;
public class FlagsAndHoldingRowing : MonoBehaviour
{
    [SerializeField]
    private List<Sprite> flagsSprite;
    [SerializeField]
    private List<GameObject> flagsObjectStart;
    [SerializeField]
    private List<GameObject> flagsObjectFinish;
    [SerializeField]
    private List<GameObject> holdingGuys;
    private void Start()
    {
        HideFinishFlags();
    }
    public void HideFinishFlags()
    {
        for (int i = 0; i < flagsObjectFinish.Count; i++)
        {
            flagsObjectFinish[i].SetActive(false);
        }
    }
    /// <summary>
    /// Sets one lane's start and finish flags to the same country sprite; the lane and country
    /// numbers index the serialized lists directly.
    /// </summary>
    public void SetFlags(int flagNumber, int country)
    {
        flagsObjectStart[flagNumber].GetComponent<SpriteRenderer>().sprite = flagsSprite[country];
        flagsObjectFinish[flagNumber].GetComponent<SpriteRenderer>().sprite = flagsSprite[country];
    }
    /// <summary>
    /// Lanes other than the two players' lanes are switched off. If both lane numbers are equal,
    /// player 1's country wins because that branch is checked first.
    /// </summary>
    public void SetFlags(int flagNumberP1, int countryP1, int flagNumberP2, int countryP2)
    {
        for (int i = 0; i < flagsObjectStart.Count; i++)
        {
            if (i == flagNumberP1)
            {
                flagsObjectStart[flagNumberP1].GetComponent<SpriteRenderer>().sprite = flagsSprite[countryP1];
                flagsObjectFinish[flagNumberP1].GetComponent<SpriteRenderer>().sprite = flagsSprite[countryP1];
            }
            else if (i == flagNumberP2)
            {
                flagsObjectStart[flagNumberP2].GetComponent<SpriteRenderer>().sprite = flagsSprite[countryP2];
                flagsObjectFinish[flagNumberP2].GetComponent<SpriteRenderer>().sprite = flagsSprite[countryP2];
            }
            else
            {
                flagsObjectStart[i].gameObject.SetActive(false);
                flagsObjectFinish[i].gameObject.SetActive(false);
                holdingGuys[i].gameObject.SetActive(false);
            }
        }
    }

    public void UnhideFlag(int flagNumber)
    {
        flagsObjectFinish[flagNumber].SetActive(true);
    }
}
