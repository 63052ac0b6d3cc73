using System;

[System.Serializable]
public class Debug : UnityEngine.MonoBehaviour
{
	// Use this for initialization
	public virtual void Start()
	{
		// Gives the body a small rightward starting drift.
		UnityEngine.Vector2 temp = rigidbody2D.velocity;
		temp.x = 0.2f;
		rigidbody2D.velocity = temp;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
	}
}
