/*
 * Blinks the attached Image by toggling its alpha each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TextCaret : MonoBehaviour {

public void Start () {

}

public void Update () {

	float alpha = 0;
	// Visible at 0.6 alpha for 0.4 s, then hidden for 0.4 s, repeating.
	if(Mathf.PingPong(Time.time * 2, 0.8f) > 0.4f) alpha = 0.6f;
	
	Color img_color;
	
	img_color = GetComponent<Image>().color;
	img_color.a = alpha;
	GetComponent<Image>().color = img_color;
	
}
}
