using System;
using System.Collections.Generic;

[System.Serializable]
public class Feather : UnityEngine.MonoBehaviour
{
	// Locals
	[NonSerialized]
	public static bool destroyFlag = false;
	public UnityEngine.SpriteRenderer feather = null;
	public UnityEngine.SpriteRenderer backlight = null;
	public UnityEngine.AudioClip[] sound = null;
	private bool taken = false;
	
	// Use this for initialization
	public virtual void Start()
	{
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		UnityEngine.Vector2 velocity = rigidbody2D.velocity;
		if (!Globals.gameOver)
			velocity.x = -Globals.globalSpeed;
		else
			velocity.x = 0;
		rigidbody2D.velocity = velocity;
		
		/////////////// Destroy
		
		if (transform.position.x < -20 + Globals.worldOffset && !audio.isPlaying)
			UnityEngine.Object.Destroy(gameObject);
		
		if (destroyFlag == true)
			UnityEngine.Object.Destroy(gameObject);
	}
	
	public virtual void OnTriggerEnter2D(UnityEngine.Collider2D col)
	{
		// The taken flag makes sure energy is granted only once, even if the trigger fires again
		// during the animation.
		if (!taken)
			if (col.collider2D.transform.root.gameObject.name.Equals("Player"))
			{
				// Add flight energy
				Globals.wingsBar.fill += 0.03f;
				
				taken = true;
				StartCoroutine( AnimAndDestroy() );
			}
	}
	
	public virtual System.Collections.IEnumerator AnimAndDestroy()
	{
		/////////////// Init
		
		bool flag = false;
		float timer = UnityEngine.Time.time;
		audio.clip = sound[UnityEngine.Random.Range(0, sound.Length)];
		audio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
		audio.Play();
		
		/////////////// Routine
		
		while (!flag)
		{
			// The glow animation completes in an eighth of a second; the loop then waits until the
			// sound has finished.
			float val = (UnityEngine.Time.time - timer) * 8;
			if (val > 1 && !audio.isPlaying)
				flag = true;
			
			// Calc
			float size = UnityEngine.Mathf.Lerp(1, 3, val);
			float alpha = UnityEngine.Mathf.Lerp(1, 0, val);
			
			// Assign
			backlight.transform.localScale = new UnityEngine.Vector3(size, size, size);
			UnityEngine.Color tempCol = backlight.color;
			tempCol.a = alpha;
			backlight.color = tempCol;
			tempCol = feather.color;
			// The feather is hidden at once while the glow grows to 3 times its size and fades
			// out.
			tempCol.a = 0;
			feather.color = tempCol;
			
			yield return null;
		}
		
		/////////////// Destroy
		
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public static void DestroyAllFeathers()
	{
		// The flag stays set until the next intro clears it, so a feather spawned before then
		// cannot cancel the request for the others.
		destroyFlag = true;
	}
}
