/*
 * Keeps two background layers stocked by spawning a tinted scenery sprite into an active layer
 * whenever it holds fewer than three, at most one per layer per frame. Each new element carries
 * EnvElement, which moves it and later removes it.
 */
using System;

[System.Serializable]
public class EnvController : UnityEngine.MonoBehaviour
{
	// Locals
	public UnityEngine.Transform layer1 = null;
	public UnityEngine.Transform layer2 = null;
	
	// Use this for initialization
	public virtual void Start()
	{
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if (layer1.gameObject.activeSelf && layer1.childCount < 3)
		{
			float val = UnityEngine.Random.Range(0.13f, 0.145f);
			CreateElement(layer1, new UnityEngine.Color(val, val, val, 1));
		}
		if (layer2.gameObject.activeSelf && layer2.childCount < 3)
		{
			float val = UnityEngine.Random.Range(0.29f, 0.31f);
			CreateElement(layer2, new UnityEngine.Color(val, val, val, 1));
		}
	}
	
	public virtual void CreateElement(UnityEngine.Transform layer, UnityEngine.Color col)
	{
		// Params
		UnityEngine.GameObject elemNew = new UnityEngine.GameObject();
		UnityEngine.SpriteRenderer spriteRend = (UnityEngine.SpriteRenderer) elemNew.AddComponent(typeof(UnityEngine.SpriteRenderer));
		elemNew.AddComponent(typeof(EnvElement));
		float newScale = UnityEngine.Random.Range(1.0f, 1.2f);
		float newY = UnityEngine.Random.Range(-5.2f, -5.5f);
		int spriteNum = UnityEngine.Random.Range(0, 2);
		
		// Layers deeper than z 7 get larger, higher elements that use sprite 2 or 3 instead of 0
		// or 1.
		if (layer.position.z > 7)
		{
			newScale = UnityEngine.Random.Range(1.1f, 1.4f);
			newY = UnityEngine.Random.Range(-4.5f, -4.8f);
			spriteNum = UnityEngine.Random.Range(2, 4);
		}
		elemNew.transform.localScale = new UnityEngine.Vector3(newScale, newScale, newScale);
		spriteRend.sprite = Globals.data.envElement[spriteNum];
		spriteRend.color = col;
		elemNew.transform.parent = layer;
		// Set after parenting as a world position at x 20 past worldOffset, mirroring the -20
		// removal line in EnvElement. It keeps the layer's z, which EnvElement reads for parallax.
		elemNew.transform.position = new UnityEngine.Vector3(20 + Globals.worldOffset, newY, layer.position.z);
	}
}
