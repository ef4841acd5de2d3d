/*
 * Moves two boards apart or together once at start, by how far the screen's aspect ratio differs
 * from 1.33.
 */
using UnityEngine;

public class FixUI : MonoBehaviour
{
    public GameObject board01, board02, chalk, plates;
    public RectTransform minusButton, plusButton;
    public Camera GUICamera;

    #region Private Fields
    private float screenRatio;

    #endregion

    #region Unity UnityMessages
    // Use this for initialization
    void Start()
    {
        screenRatio = (float)Screen.width / (float)Screen.height;
        // A 16:9 screen gives about 0.45, shifting board01 right and board02 left by that amount;
        // narrower screens shift them the other way.
        float adjustment = screenRatio - 1.33f;
        board01.transform.position += new Vector3(adjustment * 1f, 0, 0);
        board02.transform.position -= new Vector3(adjustment * 1f, 0, 0);
    }

    #endregion
}
