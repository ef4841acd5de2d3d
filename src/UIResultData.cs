/*
 * Holds the widgets of one results row: title, per-attempt texts, background and flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIResultData : MonoBehaviour
{
	public TextMeshProUGUI Title;
	public List<TextMeshProUGUI> Results;
	public Image Background;
	public Image Flag;
}
