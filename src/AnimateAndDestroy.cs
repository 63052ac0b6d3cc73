/*
 * Plays a one-shot sprite animation by stepping to the next sprite every freq seconds. Once the
 * last frame index is reached it destroys its own game object, first waiting for any attached
 * audio to finish.
 */
using System;

[System.Serializable]
public class AnimateAndDestroy : UnityEngine.MonoBehaviour
{
	// Locals
	public UnityEngine.Sprite[] sprites = null;
	public float freq = 0.02f;
	private float timer = 0;
	public int spriteNum = 0;
	
	// Use this for initialization
	public virtual void Start()
	{
		timer = UnityEngine.Time.time + freq;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if (UnityEngine.Time.time > timer)
		{
			spriteNum ++;
			if (spriteNum < sprites.Length)
				((UnityEngine.SpriteRenderer) GetComponent(typeof(UnityEngine.SpriteRenderer))).sprite = sprites[spriteNum];
			else
				((UnityEngine.SpriteRenderer) GetComponent(typeof(UnityEngine.SpriteRenderer))).sprite = null;
			timer = UnityEngine.Time.time + freq;
		}
		
		if (audio)
		{
			// Fires once spriteNum reaches the last index, e.g. 4 when there are 5 sprites.
			if (spriteNum > sprites.Length - 2 && !audio.isPlaying)
				UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			if (spriteNum > sprites.Length - 2)
				UnityEngine.Object.Destroy(gameObject);
		}
	}
}
