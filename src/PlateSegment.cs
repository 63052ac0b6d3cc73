using UnityEngine;

[System.Serializable]
public class PlateSegment : MonoBehaviour {
	
	/// <summary>
	/// The segment is removed once its right end, position.x + length, passes x = -20.
	/// </summary>
	public float length;
	
	void Start () {}
	
	void LateUpdate () {

		if(!Globals.gameOver){
			var velocityTemp = rigidbody2D.velocity;
			
			velocityTemp.x = -Globals.globalSpeed;

			rigidbody2D.velocity = velocityTemp;

			// Velocity is reset every frame from the global speed, in units a second, so the
			// ground keeps its pace at any frame rate.
			if(transform.position.x + length < -20){
				Destroy(gameObject);
			}
		}else{

			var velocityTemp = rigidbody2D.velocity;
			velocityTemp.x = 0;
			rigidbody2D.velocity = velocityTemp;
		}
	}
	
}
