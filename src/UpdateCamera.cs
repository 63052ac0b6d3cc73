/*
 * Eases the camera toward the player vertically, and after game over also horizontally at a stored
 * x gap, always clamping height to -3..20.
 */
using UnityEngine;

[System.Serializable]
public class UpdateCamera : MonoBehaviour {

public GameObject player;
private float oldZoom;
private float newZoom;
public float cameraZoom;

private float xOffset;

public void Start () {
	xOffset = transform.position.x - player.transform.position.x;
}

public void Update () {

	if(!Globals.gameOver) {
		// Moves a tenth of the remaining gap each frame. With a 5 unit gap it moves 0.5, so speed
		// depends on frame rate.
		float newPos = transform.position.y + (player.transform.position.y - transform.position.y) / 10.0f;
		Vector3 pos1 = transform.position;
		pos1.y = newPos;
		transform.position = pos1;
	}
	else {
		float newPos_y = Mathf.Lerp(transform.position.y, player.transform.position.y, Time.deltaTime * 4.0f);
		Vector3 pos2 = transform.position;
		pos2.y = newPos_y;
		transform.position = pos2;
		
		// Aims at the stored gap, e.g. player x 10 with gap 2 targets 12.
		float newPos_x = Mathf.Lerp(transform.position.x, player.transform.position.x + xOffset, Time.deltaTime * 4.0f);
		Vector3 pos3 = transform.position;
		pos3.x = newPos_x;
		transform.position = pos3;
	}
	
	Vector3 pos = transform.position;
	pos.y = Mathf.Clamp(transform.position.y, -3f, 20f);
	transform.position = pos;
	
}

public void UpdateXOffset () {
	xOffset = transform.position.x - player.transform.position.x;
}
}
