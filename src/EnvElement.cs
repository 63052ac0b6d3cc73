/*
 * Moves a background element with depth-based parallax. It drifts left at a speed that shrinks
 * with z, shifts by a z-weighted share of the camera's movement, and is destroyed once it passes x
 * -20 relative to worldOffset.
 */
using System;

[System.Serializable]
public class EnvElement : UnityEngine.MonoBehaviour
{
	// Locals
	private UnityEngine.Vector3 startPos;
	private float moveXpos;
	private UnityEngine.Vector3 camOldPos;
	private UnityEngine.Vector3 camDeltaPos;
	private UnityEngine.Vector3 camStartPos;
	
	// Use this for initialization
	public virtual void Start()
	{
		startPos = transform.position;
		camStartPos = UnityEngine.Camera.main.transform.position;
		camOldPos = UnityEngine.Camera.main.transform.position;
		moveXpos = transform.position.x;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// Calc camera delta movement
		camDeltaPos = UnityEngine.Camera.main.transform.position - camOldPos;
		camOldPos = UnityEngine.Camera.main.transform.position;
	}
	
	public virtual void LateUpdate()
	{
		// Move to left
		if (!Globals.gameOver)
			moveXpos += UnityEngine.Mathf.Lerp(-Globals.globalSpeed / 1.3f, 0, transform.position.z / 20) * UnityEngine.Time.deltaTime;
		
		// Parallax offset
		float newOffset = moveXpos + UnityEngine.Mathf.Lerp(0, UnityEngine.Camera.main.transform.position.x - camStartPos.x, transform.position.z / 30);
		UnityEngine.Vector3 temp = transform.position;
		temp.x = newOffset;
		transform.position = temp;
			
		// Parallax height
		float newYPos = UnityEngine.Mathf.Lerp(startPos.y, UnityEngine.Camera.main.transform.position.y + startPos.y, transform.position.z / 13);
		UnityEngine.Vector3 temp2 = transform.position;
		temp2.y = newYPos;
		transform.position = temp2;
		
		// Destroy
		if (transform.position.x < -20 + Globals.worldOffset)
			UnityEngine.Object.Destroy(gameObject);
	}
}
