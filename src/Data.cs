/*
 * Holds inspector-assigned prefabs, sprites, a quality setting and audio clips that other scripts
 * read through Globals.data; it has no behaviour of its own.
 */
using System;

[System.Serializable]
public class Data : UnityEngine.MonoBehaviour
{
	// Locals
	public UnityEngine.GameObject bat = null;
	/// <summary>
	/// Bat.CreateBatsCloud uses this together with bat: the bat prefab must carry a Bat component,
	/// and this one a BatsContainer with an AudioSource.
	/// </summary>
	public UnityEngine.GameObject batsContainer = null;
	public UnityEngine.GameObject ragdoll = null;
	public UnityEngine.GameObject waterSplash = null;
	public UnityEngine.GameObject bloodSplash = null;
	public UnityEngine.GameObject dustParticle = null;
	public UnityEngine.GameObject mainMenuObjects = null;
	public UnityEngine.GameObject saw = null;
	public UnityEngine.GameObject thorns = null;
	public UnityEngine.GameObject stone = null;
	public UnityEngine.GameObject[] grassLine = null;
	public UnityEngine.GameObject[] grassBundle = null;
	public UnityEngine.GameObject[] grassFault = null;
	public UnityEngine.GameObject grassBundleSideL = null;
	public UnityEngine.GameObject feather = null;
	public UnityEngine.GameObject[] platformSmall = null;
	public UnityEngine.GameObject[] platformLarge = null;
	public UnityEngine.GameObject[] platformCracked = null;
	public UnityEngine.GameObject[] platformSky = null;
	public UnityEngine.GameObject plateSegment = null;
	public UnityEngine.GameObject[] plateSegmentBorderL = null;
	/// <summary>
	/// EnvController picks index 0 or 1 for near layers and 2 or 3 for layers beyond z 7, so at
	/// least four sprites are needed.
	/// </summary>
	public UnityEngine.Sprite[] envElement = null;
	public Quality quality = null;
	public UnityEngine.AudioClip footstepGrassRun = null;
	public UnityEngine.AudioClip jump = null;
	public UnityEngine.AudioClip stoneImpact = null;
	public UnityEngine.AudioClip waterBubbles = null;
	public UnityEngine.AudioClip keyDown = null;
	public UnityEngine.AudioClip keyUp = null;
	
	// Constructor
	public Data()
	{
	}
	
	// Use this for initialization
	public virtual void Start()
	{
	}

	// Update is called once per frame
	public virtual void Update()
	{
	}
}
