using System;

[System.Serializable]
public class FollowToCameraX : UnityEngine.MonoBehaviour
{
	// Locals
	private UnityEngine.Vector3 startPos;
	
	// Use this for initialization
	public virtual void Start()
	{
		startPos = transform.position;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// Follow camera on X
		float newPos = UnityEngine.Camera.main.transform.position.x + startPos.x;
		UnityEngine.Vector3 temp = transform.position;
		temp.x = newPos;
		transform.position = temp;
	}
}
