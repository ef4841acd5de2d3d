/*
 * Shows race progress on UI sliders: the slider on this object follows player 1. Depending on the
 * game mode read at Start, either a second-player slider or three ghost sliders follow the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapController : MonoBehaviour
{
	public Transform player1Transform;
	public Transform player2Transform;
	public Transform ghost1Transform;
	public Transform ghost2Transform;
	public Transform ghost3Transform;
	public Transform startLinePosition;
	public Transform finishLinePosition;

	public Slider sliderP2;
	public Slider sliderB1;
	public Slider sliderB2;
	public Slider sliderB3;

	private float startLinePositionX;
	private float finishLinePositionX;
    private float maxSliderValue;

	private bool is2Player;

	private Slider sliderMiniMap;
	
	private void Start()
	{
		sliderMiniMap = GetComponent<Slider>();
        // The range is the start-to-finish distance along x. For example, a start at 10 and a
        // finish at 110 give 100, and Abs keeps the range positive whichever way the track runs.
        maxSliderValue = Mathf.Abs(finishLinePosition.position.x - startLinePosition.position.x);
        sliderMiniMap.maxValue = maxSliderValue;

		if (GameState.Is2PlayerGame) {
			sliderP2.gameObject.SetActive (true);
			sliderB1.gameObject.SetActive (false);
			sliderB2.gameObject.SetActive (false);
			sliderB3.gameObject.SetActive (false);
			sliderP2.maxValue = maxSliderValue;
			is2Player = true;
		} else {
			sliderP2.gameObject.SetActive (false);
			sliderB1.gameObject.SetActive (true);
			sliderB2.gameObject.SetActive (true);
			sliderB3.gameObject.SetActive (true);
			sliderB1.maxValue = maxSliderValue;
			sliderB2.maxValue = maxSliderValue;
			sliderB3.maxValue = maxSliderValue;
			is2Player = false;
		}
	}

	private void Update()
	{
		// Each slider takes the raw world x of its transform, and Slider clamps that value into
		// its min and max range.
		sliderMiniMap.value = player1Transform.position.x;
		if (is2Player) {
			sliderP2.value = player2Transform.position.x;
		} else {
			sliderB1.value = ghost1Transform.position.x;
			sliderB2.value = ghost2Transform.position.x;
			sliderB3.value = ghost3Transform.position.x;
		}
	}
}
