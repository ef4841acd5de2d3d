/*
 * Keeps an endless background row for a two-player track. BackgroundElements is ordered left to
 * right. Whenever either player passes the x of the element at the end of the list, the first
 * element is moved one element width past it and appended to the list. Each placed element gets
 * freshly randomized banner sprites. The class also places the two best-result markers along the
 * track from a result value.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    public GameObject BackgroundElement;
    public List<GameObject> BackgroundElements;
    public List<Sprite> Banners;
    public Transform Player1;
    public Transform Player2;
    public Transform bestMarkP1;
    public Transform bestMarkP2;
    /// <summary>
    /// Markers sit at meter1posX plus result times pointsPerMeter in local space.
    /// </summary>
    public float pointsPerMeter;
    public float meter1posX;
    protected float elementWidth;
    /// <summary>
    /// X of the element currently last in the list; it grows by elementWidth on each recycle and
    /// serves as the trigger line in Update.
    /// </summary>
    protected float firstOnRightSideElementXPos;

    public void Awake()
    {
        // All elements are taken to share the first element's width.
        elementWidth = BackgroundElements[0].GetComponent<BackgroundElementData>().ElementWidth;
        firstOnRightSideElementXPos = BackgroundElements[BackgroundElements.Count - 1].transform.position.x;
        for (int i = 0; i < BackgroundElements.Count; i++)
        {
            GenerateRandomBannersForElement(BackgroundElements[i].GetComponent<BackgroundElementData>().BannerHolders.GetComponentsInChildren<SpriteRenderer>());
        }
    }

    public void Update()
    {
        if (Time.timeScale == 0)
            return;
        // At most one element is recycled per frame, even when a player is several widths ahead.
        if (Player1.position.x > firstOnRightSideElementXPos || Player2.position.x > firstOnRightSideElementXPos)
        {
            RepositonElements();
        }
    }
    public void SetBestMarks(float bestResultP1, float bestResultP2)
    {
        // A result of 1 or less parks the marker at x -999. Otherwise, with meter1posX 2,
        // pointsPerMeter 0.5 and result 10, the marker goes to x 7.
        if (bestResultP1 > 1f)
        {
            bestMarkP1.localPosition = new Vector3(meter1posX + (bestResultP1 * pointsPerMeter), bestMarkP1.localPosition.y, bestMarkP1.localPosition.z);
        }
        else
        {
            bestMarkP1.localPosition = new Vector3(-999f, bestMarkP1.localPosition.y, bestMarkP1.localPosition.z);
        }
        if (bestResultP2 > 1f)
        {
            bestMarkP2.localPosition = new Vector3(meter1posX + (bestResultP2 * pointsPerMeter), bestMarkP2.localPosition.y, bestMarkP2.localPosition.z);
        }
        else
        {
            bestMarkP2.localPosition = new Vector3(-999f, bestMarkP2.localPosition.y, bestMarkP2.localPosition.z);
        }
    }
    public virtual void RepositonElements()
    {
        // With elements at 0, 10 and 20 and width 10, the one at 0 moves to 30 and becomes last,
        // and the trigger line moves to 30. Y and Z are reset to 0.
        GameObject firstRightSideElement = BackgroundElements[0];
        BackgroundElements.RemoveAt(0);
        BackgroundElements.Add(firstRightSideElement);
        firstOnRightSideElementXPos += elementWidth;
        firstRightSideElement.transform.position = new Vector3(firstOnRightSideElementXPos, 0, 0);
        GenerateRandomBannersForElement(firstRightSideElement.GetComponent<BackgroundElementData>().BannerHolders.GetComponentsInChildren<SpriteRenderer>());
    }
    public void GenerateRandomBannersForElement(SpriteRenderer[] bannerHolders)
    {
        foreach (SpriteRenderer bannerHolder in bannerHolders)
        {
            // Integer Random.Range excludes the upper bound, so the index runs from 0 to Count-1.
            int randomIndex = Random.Range(0, Banners.Count);
            bannerHolder.sprite = Banners[randomIndex];
        }
    }
}
