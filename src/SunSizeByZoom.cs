/*
 * Scales this object to 1 plus a quarter of the main camera's orthographic size on every axis, so
 * it grows as the camera zooms out.
 */
using UnityEngine;

public class SunSizeByZoom : MonoBehaviour
{
    
    Camera cam;
    Transform tr;
    float size;

	void Start () 
	{
        tr = GetComponent<Transform>();
        cam = Camera.main;
    }
	
	void Update () 
	{
        // An orthographic size of 4 gives a scale of 2 on each axis.
        size = 0.25f * cam.orthographicSize;
        tr.localScale = Vector3.one + new Vector3(size, size, size);
    }
}
