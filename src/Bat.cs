/*
 * Animates bats that flicker between random sprites, bob on a sine wave and fly right, and spawns
 * groups of them under a container. A static flag shared by every bat lets DestroyAllBats remove
 * them all until Reset clears it.
 */
using System;

[System.Serializable]
public class Bat : UnityEngine.MonoBehaviour
{
	// Locals
	public UnityEngine.Sprite[] sprites = null;
	public float freq = 0.1f;
	public float size = 1;
	private float timer = 0;
	private float startTime = 0;
	private UnityEngine.Vector2 startPos;
	private float speed = 0;
	[NonSerialized]
	public static bool destroyFlag = false;
	[NonSerialized]
	public static UnityEngine.AudioSource audio = null;
	
	// Use this for initialization
	public virtual void Start()
	{
		timer = UnityEngine.Time.time + freq;
		startTime = UnityEngine.Time.time;
		startPos = new UnityEngine.Vector2(transform.position.x, transform.position.y);
		// The random per-bat speed drives both the bobbing rate and the rightward pace, so bats in
		// one cloud drift apart.
		speed = UnityEngine.Random.Range(1.5f, 2.5f);
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if (Globals.gameState == State.game || Globals.gameState == State.startAnim)
		{
			// Sprites are picked from indices 0 to 9, so sprites needs at least ten entries.
			if (UnityEngine.Time.time > timer)
			{
				((UnityEngine.SpriteRenderer) GetComponent(typeof(UnityEngine.SpriteRenderer))).sprite = sprites[UnityEngine.Random.Range(0, 10)];
				
				timer = UnityEngine.Time.time + freq;
			}

			// Bobs around the spawn height with amplitude size*2, so a bat of size 0.8 swings 1.6
			// units up and down.
			float newY = startPos.y + UnityEngine.Mathf.Sin(UnityEngine.Time.time * (speed * 2)) * (size * 2);
			UnityEngine.Vector3 temp = transform.position;
			temp.y = newY;
			transform.position = temp;
			transform.Translate(new UnityEngine.Vector3((speed * 5) * UnityEngine.Time.deltaTime, 0, 0));

			if (transform.position.x > 12)
				UnityEngine.Object.Destroy(gameObject);
		}

		// This check sits outside the state test, so bats are removed whatever state the game is
		// in.
		if (destroyFlag == true)
			UnityEngine.Object.Destroy(gameObject);
	}
	
	public static void CreateBatsCloud(int num, UnityEngine.Vector3 pos, float size)
	{
		// numBats is stored on the container so it can scale its volume by how many bats remain.
		UnityEngine.GameObject cont = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Globals.data.batsContainer, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		((BatsContainer) cont.GetComponent(typeof(BatsContainer))).numBats = num;

		for (int i = 0; i < num; i++)
		{
			UnityEngine.GameObject batNew = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Globals.data.bat, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
			batNew.transform.position = pos + new UnityEngine.Vector3(UnityEngine.Random.Range(-2.0f, 2.0f), UnityEngine.Random.Range(-1.2f, 1.2f), 0);
			float scale = UnityEngine.Random.Range(0.6f, 1.0f);
			batNew.transform.localScale = new UnityEngine.Vector2(size * scale, size * scale);
			((Bat) batNew.GetComponent(typeof(Bat))).freq = UnityEngine.Random.Range(0.04f, 0.06f);
			((Bat) batNew.GetComponent(typeof(Bat))).size = (size * scale);
			// Parenting each bat to the container makes its child count track the living bats.
			batNew.transform.parent = cont.transform;
		}
	}
	
	public static void DestroyAllBats()
	{
		destroyFlag = true;
	}
	
	public static void Reset()
	{
		destroyFlag = false;
	}
}
