/*
 * Sets the required Image once in Awake to the iconGoogle sprite and colorGoogle tint, and resizes
 * it to the sprite's native size when setNativeSize is on.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class PlatformDependantIcon : MonoBehaviour {
	private Image icon;
	public Sprite iconGoogle;
	public Sprite iconIOS;
	public Color colorGoogle = Color.white;
	public Color colorIOS = Color.white;
	public bool setNativeSize = true;
	
	private void Awake() {
		icon = GetComponent<Image>();
		SetIcon();
	}
	
	private void SetIcon() {
		
		icon.sprite = iconGoogle;
		icon.color = colorGoogle;
		
		if (setNativeSize) {
			icon.SetNativeSize();
		}
	}
}
