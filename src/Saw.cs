/*
 * Drives a saw. Its sound follows the player's position, its body wobbles while its first child
 * spins, players entering it are killed, and rigidbodies on layer 9 are pushed toward negative x.
 */
using System;
using UnityEngine;
 
[Serializable]
public class Saw : MonoBehaviour
{
	private Transform blade;
	private Vector3	posOffset;
	private float	startTime;
	private float	vol;
	
	public virtual void  Start ()
    {
		blade = transform.GetChild(0);
		startTime = Time.time;
		audio.volume = 0;
		audio.Play();
	}
 
	public virtual void  Update ()
    {
		// While the player is left of the saw, vol ramps up over the first second. Once the player
		// passes, vol fades out over 8 units.
		if( this.transform.position.x > Player.position.x ) {
			if( (Time.time - this.startTime) < 1.0f )
				this.vol = Mathf.Lerp( 0.0f, 1.0f, (Time.time - this.startTime) );	
		}
		else
			this.vol = Mathf.Lerp( 1.0f, 0.0f, (Player.position.x - this.transform.position.x) / 8.0f );
		// Volume stays at full vol within 3.2 units of vertical distance and reaches silence at
		// 7.2.
		this.audio.volume = Mathf.Lerp( this.vol, 0.0f, (Mathf.Abs( Player.position.y - this.transform.position.y) - 3.2f) / 4.0f );

		// The blade subtracts the body's wobble from its own spin.
		Single fudge = Mathf.Sin(Time.time * 2.0f) * 1;
		this.transform.Rotate(new Vector3(0.0f, 0.0f, fudge));
		blade.Rotate( new Vector3(0.0f, 0.0f, ((400.0f * Time.deltaTime) - fudge) ));
	}
 
	// Only called when BC is triggered
	public virtual void OnTriggerEnter2D(Collider2D coll)
    {
		if( coll.transform.root.gameObject.layer == 8 && !Globals.gameOver ) { // Player
			((Player)coll.gameObject.transform.root.GetComponent(typeof(Player))).KillFromSaw();
			blade.audio.Play();
		}
	}

	// Only called when BC is triggered
	public virtual void OnTriggerStay2D(Collider2D coll)
    {
		Int32 layer = coll.transform.root.gameObject.layer;
		if( layer == 9 && coll.rigidbody2D ) { // Ground, using hard coded layer needed to call before Globals class
			coll.rigidbody2D.AddForce( new Vector2( -200.0f, 0.0f ) );
		}
	}

	public virtual void Main() {}
}
