using UnityEngine;
using System.Collections;

/// <summary>
/// The water that chases the player. It waits off-screen at x = -30, comes up behind the player at
/// the end of the intro and sweeps over the screen when the run ends.
/// </summary>
[System.Serializable]
public class Water : MonoBehaviour {

	public bool isStarted;
	public bool isEnded;

	// Where the water runs behind the player, and how fast it gets there.
	public float startedX = -12f;
	public float speed = 90f;

	private AudioClip runClip;

	void Start () {
		runClip = audio.clip;
		audio.loop = true;
		audio.volume = 0;
		audio.Play();
	}

	// Called every frame at the end of the intro: a step nearer, and louder.
	public void BringCloser () {
		var pos = transform.position;
		pos.x = Mathf.Clamp(pos.x + speed * Time.deltaTime, -30f, startedX);
		transform.position = pos;
		audio.volume = Mathf.Clamp01((pos.x + 30f) / (startedX + 30f));
		if(pos.x >= startedX)
			isStarted = true;
	}

	// Sweeps over the screen with its bubbling, then reports isEnded.
	public IEnumerator Overtake () {
		audio.clip = Globals.data.waterBubbles;
		audio.volume = 1;
		audio.Play();
		var target = Camera.main.transform.position.x + 30f;
		while(transform.position.x < target){
			var pos = transform.position;
			pos.x += speed * Time.deltaTime;
			transform.position = pos;
			yield return null;
		}
		isEnded = true;
	}

	// Puts back the running sound that Overtake replaced.
	public void Reset () {
		audio.clip = runClip;
		audio.Play();
	}
}
