using UnityEngine;

/// <summary>
/// Shows on the bar the plates for the chosen weight: one plate per full 10 kg above the 20 kg
/// empty bar, up to the number of plates, e.g. 50 kg shows 3 and 75 kg shows 5.
/// </summary>
public class WeightController : MonoBehaviour
{
    private const float BarWeight = 20f;
    private const float PlateStep = 10f;

    /// <summary>
    /// Ordered lightest step first.
    /// </summary>
    public GameObject[] plates;

    public void checkWeight(float weight)
    {
        int shown = Mathf.Clamp(Mathf.FloorToInt((weight - BarWeight) / PlateStep), 0, plates.Length);
        for (int i = 0; i < plates.Length; i++)
        {
            plates[i].SetActive(i < shown);
        }
    }
}
