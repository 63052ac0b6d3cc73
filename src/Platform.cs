using UnityEngine;

/// <summary>
/// A piece of ground. Types 0, 3 and 4 are 8 units long, the others 16; type 2 is cracked.
/// PlateSegment on the same object moves it with the world.
/// </summary>
[System.Serializable]
public class Platform : MonoBehaviour {

	public float length;
	public int type;
	public Limits limits;
	public Cracked cracked;

	private float breakTime;

	// The limits are already kept when the generator first looks at a new platform.
	void Start () {
		KeepLimits();
	}

	void Update () {
		KeepLimits();

		// The fragment breaks away once the crack reaches the player.
		if(type == 2 && !cracked.done && cracked.fragment.position.x < Player.position.x){
			cracked.smoke.SetActive(true);
			cracked.done = true;
			breakTime = Time.time;
		}

		// The fragment then falls from its start to its end position in half a second.
		if(type == 2 && cracked.done){
			var t = (Time.time - breakTime) * 2;
			cracked.fragment.localPosition = new Vector2(Mathf.Lerp(cracked.fragment_StartPos.x, cracked.fragment_EndPos.x, t), Mathf.Lerp(cracked.fragment_StartPos.y, cracked.fragment_EndPos.y, t));
		}
	}

	void KeepLimits () {
		limits.left = transform.position.x;
		limits.right = transform.position.x + length;
	}
}
