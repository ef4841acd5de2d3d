/*
 * Holds the weightlifting touch state: the current pointer data, two
 * SlideGraphicWeightliftController areas and a nullable turn flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputDetectorWeightlift : MonoBehaviour
{
    private PointerEventData currentTouchData;
    public PointerEventData CurrentTouchData
    {
        get
        {
            return currentTouchData;
        }

        set
        {
            currentTouchData = value;
        }
    }

    [HideInInspector]
    public SlideGraphicWeightliftController LeftArea;
    [HideInInspector]
    public SlideGraphicWeightliftController RightArea;

    [HideInInspector]
    public bool? isLeftButtonTurn;
    // Use this for initialization
    void Awake()
    {
        // Starts with null, the third state, so neither side's turn is set.
        isLeftButtonTurn = null;
    }

    /// <summary>
    /// Returns the turn flag to null, the same state Awake sets.
    /// </summary>
    public void Disable()
    {
        isLeftButtonTurn = null;
    }
}
