/*
 * Sets up a jointed body of 2D colliders. At start, it turns off contacts between chosen pairs of
 * limbs so that overlapping parts do not push each other apart. Each frame, it publishes the
 * position of the ass collider through a static field that other code can read without a reference
 * to this component.
 */
using System;
using UnityEngine;
 
[Serializable]
public class Ragdoll : MonoBehaviour
{
    /// <summary>
    /// Start passes every one of these thirteen colliders to IgnoreCollision, so all of them must
    /// be assigned.
    /// </summary>
    public Collider2D	ass;
    public Collider2D	spine;
    public Collider2D	head;
    public Collider2D	shoulderR;
    public Collider2D	shoulderL;
    public Collider2D	forearmR;
    public Collider2D	forearmL;
    public Collider2D	thighR;
    public Collider2D	thighL;
    public Collider2D	legR;
    public Collider2D	legL;
    public Collider2D	footR;
    public Collider2D	footL;
	
    [NonSerialized]
    public static Vector3 position;

	// Use this for initialization
	public virtual void  Start ()
    {
		// These are upper-body pairs: the head with the shoulders and forearms, and the arm parts
		// across sides. Pairs not listed here, such as the head with the spine, still collide.
		Physics2D.IgnoreCollision(this.head, this.shoulderR);
        Physics2D.IgnoreCollision(this.head, this.shoulderL);
        Physics2D.IgnoreCollision(this.head, this.forearmR);
        Physics2D.IgnoreCollision(this.head, this.forearmL);

		Physics2D.IgnoreCollision(this.shoulderR, this.shoulderL);
        Physics2D.IgnoreCollision(this.shoulderR, this.forearmL);

		Physics2D.IgnoreCollision(this.shoulderL, this.forearmR);

		Physics2D.IgnoreCollision(this.ass, this.shoulderR);
        Physics2D.IgnoreCollision(this.ass, this.shoulderL);
        Physics2D.IgnoreCollision(this.ass, this.forearmR );
        Physics2D.IgnoreCollision(this.ass, this.forearmL );

		Physics2D.IgnoreCollision(this.spine, this.forearmR);
        Physics2D.IgnoreCollision(this.spine, this.forearmL);

		Physics2D.IgnoreCollision(this.forearmR, this.forearmL);

		// These are lower-body pairs, mostly crossing the left and right legs. Same-side pairs
		// such as thighR with legR are not ignored.
		Physics2D.IgnoreCollision(this.thighR, this.thighL);
        Physics2D.IgnoreCollision(this.thighR, this.legL);
        Physics2D.IgnoreCollision(this.thighR, this.footL);

		Physics2D.IgnoreCollision(this.thighL, this.legR);
        Physics2D.IgnoreCollision(this.thighL, this.footR);
        Physics2D.IgnoreCollision(this.legR,   this.legL);
        Physics2D.IgnoreCollision(this.legR,   this.footL);
        Physics2D.IgnoreCollision(this.legL,   this.footR);
        Physics2D.IgnoreCollision(this.footR,  this.footL);
	}
 
	// Update is called once per frame
	public virtual void  Update () 
    {
		// The field is static, so if several Ragdoll instances exist, it holds whichever one
		// updated last.
		position = this.ass.transform.position;
	}

	public virtual void Main() {}
}
