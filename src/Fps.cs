/*
 * Shows frames per second in a GUIText. The rate is averaged over each updateInterval of real
 * time, so time scaling does not skew it.
 */
using System;

[System.Serializable]
public class Fps : UnityEngine.MonoBehaviour
{
	// Locals
	public float updateInterval = 0.5f;
	private double lastInterval = 0;
	private int frames = 0;
	private float fps = 0;
	
	// Use this for initialization
	public virtual void Start()
	{
		lastInterval = UnityEngine.Time.realtimeSinceStartup;
		frames = 0;
	}
		
	// Update is called once per frame
	public virtual void Update()
	{
		frames ++;
		float timeNow = UnityEngine.Time.realtimeSinceStartup;
		
		if (timeNow > lastInterval + updateInterval)
		{
		    // For example, 30 frames over 0.5 seconds gives 60.
		    fps = (float) (frames / (timeNow - lastInterval));
		    frames = 0;
		    lastInterval = timeNow;
		}
	}
	
	public virtual void OnGUI()
	{
		guiText.text = "Fps: " + fps.ToString("f2");
	}
}
