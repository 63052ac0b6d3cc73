/*
 * Shows a clamped 0..1 fill by moving the bar's right edge from -266 to 0, so fill 0.5 gives -133.
 * It switches between a dim look and a white outlined look as fill crosses fillThreshold.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WingsBar : MonoBehaviour {

public float fill;
public float fillThreshold = 0.12f;

public RectTransform bar;
public Image barImg;
public Outline barOutline;

public bool isEmptyOnce;

private bool fillMore;
private bool fillLess;

public void Start () {
	fillMore = false;
	fillLess = true;
}

public void Update () {
	
	fill = Mathf.Clamp01(fill);
	
	float pos_x = Mathf.Lerp(-266.0f, 0.0f, fill);
	Vector2 pos = bar.offsetMax;
	pos.x = pos_x;
	bar.offsetMax = pos;
	
	// The two flags let each look apply once per crossing; fill exactly at the threshold changes
	// nothing.
	if(fill < fillThreshold && fillMore == true) {
		barImg.color = new Color32(122, 66, 66, 255);
		fillMore = false;
		fillLess = true;
		barOutline.enabled = false;
		}
	
	if(fill > fillThreshold && fillLess == true) {
		barImg.color = new Color32(255, 255, 255, 255);
		fillMore = true;
		fillLess = false;
		barOutline.enabled = true;
	}	
	
	// True only on frames where the clamped fill is exactly zero.
	isEmptyOnce = false;
	if(fill == 0) isEmptyOnce = true;
}

public void Reset () {
		fill = 0;
		fillMore = false;
		fillLess = true;
		barImg.color = new Color32(122, 66, 66, 255);
		barOutline.enabled = false;
}
}
