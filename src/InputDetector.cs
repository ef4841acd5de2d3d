/*
 * Holds shared touch state: the current pointer data, two SlideGraphicController areas and a
 * nullable turn flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputDetector : MonoBehaviour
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
    public SlideGraphicController LeftArea;
    [HideInInspector]
    public SlideGraphicController RightArea;

    [HideInInspector]
    public bool? isLeftButtonTurn;
    // Use this for initialization
    void Awake()
    {
        // Null is the flag's third state, so no side's turn is set when the object starts.
        isLeftButtonTurn = null;
    }
}
