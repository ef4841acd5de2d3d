/*
 * Background recycler for the javelin field. Before each element is moved, its distance labels are
 * renumbered; the recycle step otherwise matches the base class.
 */
using UnityEngine;

public class JavelinThrowBackgroundController : BackgroundController
{
    private int repositionInterration = 0;
    public override void RepositonElements()
    {
        GameObject firstRightSideElement = BackgroundElements[0];
        JavelinBackgroundElementData data = firstRightSideElement.GetComponent<JavelinBackgroundElementData>();
        for (int i = 0; i < data.DistanceTexts.Length; i++)
        {
            // On the n-th recycle, label i shows 35 + 15·n + 5·(i+1). With three labels, n 0 gives
            // 40, 45, 50 and n 1 gives 55, 60, 65.
            data.DistanceTexts[i].GetComponent<TMPro.TextMeshPro>().text = (35 + (15 * repositionInterration) + ((i + 1) * 5)).ToString();
        }
        BackgroundElements.RemoveAt(0);
        BackgroundElements.Add(firstRightSideElement);
        firstOnRightSideElementXPos += elementWidth;
        firstRightSideElement.transform.position = new Vector3(firstOnRightSideElementXPos, 0, 0);
        GenerateRandomBannersForElement(firstRightSideElement.GetComponent<BackgroundElementData>().BannerHolders.GetComponentsInChildren<SpriteRenderer>());
        repositionInterration++;
    }
}
