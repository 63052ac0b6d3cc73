using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour {

	// Kept each frame for the scripts that need the player's place (Saw, Platform).
	public static Vector3 position;

	// Climbing speed while the wings are spread, and the wings bar's fill spent per second.
	public float flightSpeed = 6f;
	public float fillPerSecond = 0.25f;

	void Update () {
		position = transform.position;
		// A ragdoll, while there is one, stands in the player's place.
		renderer.enabled = !Globals.ragdoll;

		if(Globals.gameState != State.game || Globals.gameOver)
			return;

		var velocity = rigidbody2D.velocity;
		if(Input.GetKey(KeyCode.Space) && Globals.wingsBar.fill > 0 && !Globals.wingsBar.isEmptyOnce){
			Globals.playerWings.isSpread = true;
			Globals.wingsBar.fill -= fillPerSecond * Time.deltaTime;
			velocity.y = flightSpeed;
			rigidbody2D.velocity = velocity;
		}else if(Globals.playerWings.isSpread){
			// Folding ends the climb.
			Globals.playerWings.isSpread = false;
			velocity.y = 0;
			rigidbody2D.velocity = velocity;
		}
	}

	public void PlayFootSound () {
		audio.clip = Globals.data.footstepGrassRun;
		audio.loop = true;
		audio.Play();
	}

	public void StopFootSound () {
		audio.Stop();
	}

	// Dies where it stands.
	public void Kill () {
		StopFootSound();
		Globals.playerWings.isSpread = false;
		rigidbody2D.velocity = Vector2.zero;
	}

	// Ready for the menu again.
	public void Reset () {
		rigidbody2D.isKinematic = true;
		rigidbody2D.velocity = Vector2.zero;
		Globals.playerWings.isSpread = false;
	}

	public void KillFromSaw () {
		Instantiate(Globals.data.bloodSplash, transform.position, Quaternion.identity);
		Kill();
		Globals.controller.StartCoroutine_Auto(Globals.controller.GameOver());
	}

	// The camera follows the ragdoll until GameOver points it back at the player.
	public Ragdoll KillFromThorns () {
		var ragdoll = (GameObject)Instantiate(Globals.data.ragdoll, transform.position, Quaternion.identity);
		Globals.ragdoll = ragdoll.GetComponent<Ragdoll>();
		((UpdateCamera)Camera.main.GetComponent(typeof(UpdateCamera))).player = Globals.ragdoll.ass.gameObject;
		Kill();
		Globals.controller.StartCoroutine_Auto(Globals.controller.GameOver());
		return Globals.ragdoll;
	}
}
