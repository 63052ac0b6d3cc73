/*
 * Plays the bat cloud sound, fading it in over half a second and then scaling the volume by the
 * share of bats still alive. It removes itself once the last bat is gone.
 */
using System;

[System.Serializable]
public class BatsContainer : UnityEngine.MonoBehaviour
{
	// Locals
	public float numBats = 0;
	private float timer = 0;
	
	// Use this for initialization
	public virtual void Start()
	{
		timer = UnityEngine.Time.time;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if (UnityEngine.Time.time < (timer + 0.5f))
			audio.volume = UnityEngine.Mathf.Lerp(0, 1.0f, (UnityEngine.Time.time - timer) * 2);
		else
			audio.volume = transform.childCount * 1.0f / numBats;
			
		if (transform.childCount == 0)
			UnityEngine.Object.Destroy(gameObject);
	}
}
