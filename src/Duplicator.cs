/*
 * Builds a striped stack of UI lines by cloning its own game object 88 times into the same parent.
 * Each clone fills a 1% horizontal band of the parent's height.
 */
using System;

[System.Serializable]
public class Duplicator : UnityEngine.MonoBehaviour
{
	// Use this for initialization
	public virtual void Start()
	{
		float newAnchor = 0;
		int lineNum = 100;
		bool flag = false;
			
		for (int i = 0; i < 88; i ++)
		{
			// Instantiate
			UnityEngine.GameObject newMenuLine = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(gameObject, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
			lineNum --;
			// lineNum drops before it is used, so names run from Line_99 down to Line_12.
			newMenuLine.name = "Line_" + lineNum.ToString();
			
			// Destroy duplicator scipt
			UnityEngine.Object.Destroy(newMenuLine.GetComponent(typeof(Duplicator)));
			
			// Change RectTransform position and size
			UnityEngine.RectTransform lineRect = (UnityEngine.RectTransform) newMenuLine.GetComponent(typeof(UnityEngine.RectTransform));
			flag = !flag;
			// flag flips on each pass, so every second clone is tinted gray.
			if (!flag)
				((UnityEngine.UI.Image)newMenuLine.GetComponent(typeof(UnityEngine.UI.Image))).color = new UnityEngine.Color32(109, 109, 109, 64);
			lineRect.parent = ((UnityEngine.RectTransform) GetComponent(typeof(UnityEngine.RectTransform))).parent;
			UnityEngine.Vector2 anchor = lineRect.anchorMin;
			anchor.y = newAnchor;
			lineRect.anchorMin = anchor;
			// Bands stack upward: clone i spans i*0.01 to (i+1)*0.01, so all 88 clones cover the
			// lower 0.88 of the parent.
			newAnchor += 0.01f;
			anchor = lineRect.anchorMax;
			anchor.y = newAnchor;
			lineRect.anchorMax = anchor;
			lineRect.offsetMin = UnityEngine.Vector2.zero;
			lineRect.offsetMax = UnityEngine.Vector2.zero;
		}
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
	}
}
