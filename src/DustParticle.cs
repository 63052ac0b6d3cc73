/*
 * Grows, spins and fades a dust sprite from the moment it starts, then destroys it when it is
 * fully transparent.
 */
using System;

[System.Serializable]
public class DustParticle : UnityEngine.MonoBehaviour
{
	// Locals
	private float startSize = 0;
	private float startTime = 0;
	private float angSpeed = 0;
	
	// Use this for initialization
	public virtual void Start()
	{
		startSize = transform.localScale.x;
		startTime = UnityEngine.Time.time;
		// Turns at 30 to 60 degrees a second, with the direction taken from Sys.RandomSign.
		angSpeed = UnityEngine.Random.Range(30.0f, 60.0f) * Sys.RandomSign();
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// Scale
		float newSize = UnityEngine.Mathf.Lerp(startSize, startSize * 8, (UnityEngine.Time.time - startTime) * 0.5f);
		// Reaches eight times the start size after two seconds; assigning a Vector2 sets the z
		// scale to 0.
		transform.localScale = new UnityEngine.Vector2(newSize, newSize);
		
		// Rotate
		transform.Rotate(new UnityEngine.Vector3(0, 0, angSpeed * UnityEngine.Time.deltaTime));
		
		// Fade out
		float fadeVal = UnityEngine.Mathf.Lerp(1, 0, (UnityEngine.Time.time - startTime) * 0.7f);
		// Alpha hits 0 after about 1.43 seconds (1/0.7), and Lerp clamps it to exactly 0 so the
		// equality test below can fire.
		UnityEngine.Color temp = ((UnityEngine.SpriteRenderer) GetComponent(typeof(UnityEngine.SpriteRenderer))).color;
		temp.a = fadeVal;
		((UnityEngine.SpriteRenderer) GetComponent(typeof(UnityEngine.SpriteRenderer))).color = temp;
		
		// Destroy on end
		if (fadeVal == 0)
			UnityEngine.Object.Destroy(gameObject);
	}
}
