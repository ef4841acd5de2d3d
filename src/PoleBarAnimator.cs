/*
 * Lowers a bar in equal steps. BarFallFirst must run first to measure the step, and each BarFall
 * call then moves the bar down by that step.
 */
using UnityEngine;

public class PoleBarAnimator : MonoBehaviour
{
	public GameObject barObjectTransform;
	private float barPoisition;
	private float barPoisitionStep;
	private float barPositionBasic = 0.3f;

	public void BarFallFirst() {
		barPoisition = barObjectTransform.transform.parent.transform.localPosition.y;
		// The gap between the parent's local y and 0.3 is split into six steps, so a parent y of
		// 1.5 gives a step of 0.2.
		barPoisitionStep = Mathf.Abs (barPoisition - barPositionBasic) / 6;
		Debug.Log ("barPoisition" + barPoisition);
	}

	public void BarFall() {
		barObjectTransform.transform.position = barObjectTransform.transform.position - new Vector3 (0, barPoisitionStep, 0);
	}

}
