/*
 * Fades the attached audio source in when isSpread becomes true and out when it becomes false,
 * spotting the change each frame by comparing it with the value from the previous frame.
 */
using System;
using UnityEngine;
 
[Serializable]
public class PlayerWings : MonoBehaviour
{
    public Boolean				isSpread;
	
	// Private memeber data
	private Boolean				oldIsSpread;
	private Single				volumeTimer = 0.0F;
 
  	// Use this for initialization
	public virtual void  Start ()
    {
        isSpread    = false;
        oldIsSpread = false;
	}
	
	// Update is called once per frame
	public virtual void  Update ()
    {
		if( this.oldIsSpread != this.isSpread ) {
			this.oldIsSpread = this.isSpread;
			if( this.isSpread )
				this.audio.Play();
			// Restarting the timer on each change makes each fade start from zero, so the fade-in
			// reaches 0.6 after 0.125 s and the fade-out takes 1 s.
			this.volumeTimer	= Time.time;
		}
		if( this.isSpread )
			this.audio.volume = Mathf.Lerp( 0.0F, 0.6F, (Time.time - this.volumeTimer) *  8.0F );
		else    
			this.audio.volume = Mathf.Lerp( 0.6F, 0.0F, (Time.time - this.volumeTimer) *  1.0F );
	}

	public virtual void Main() {}
}
