/*
 * Background tile data extended with the distance labels that JavelinThrowBackgroundController
 * renumbers on each recycle.
 */
using TMPro;

public class JavelinBackgroundElementData : BackgroundElementData
{
    public TextMeshPro[] DistanceTexts;
}
