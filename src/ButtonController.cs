/*
 * Holds a single accelerating flag, true by default and hidden from the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using MovementEffects;

public class ButtonController : MonoBehaviour {
    [HideInInspector]
    public bool accelerating = true;
}
