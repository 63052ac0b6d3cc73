/*
 * Acts as a trigger hazard. A root on layer 8 that enters while the game runs is killed through
 * its Player, and the returned ragdoll's hinge limits are switched off. Layer 9 bodies staying
 * inside get huge drag.
 */
using UnityEngine;

[System.Serializable]
public class Thorns : MonoBehaviour {

private Ragdoll ragdoll;

public void Start () {

}

public void Update () {

}

public void OnTriggerEnter2D (Collider2D coll) {

	if(coll.transform.root.gameObject.layer == 8 && !Globals.gameOver) {
		ragdoll = coll.gameObject.transform.root.GetComponent<Player>().KillFromThorns();
		ChangeRotationLimits(ragdoll.transform, false);
	}
	
}

public void OnTriggerStay2D (Collider2D coll) {

	if(coll.transform.root.gameObject.layer == 9 && coll.rigidbody2D) coll.rigidbody2D.drag = 9999999;
	
}

public void ChangeMass (Transform root, float mass) {

		foreach(Transform r in root) {
			if(r.rigidbody2D) {
				r.rigidbody2D.mass = mass;
				continue;
			}
				ChangeMass(r, mass);
		}

}

public void ChangeRotationLimits (Transform root, bool state) {

		// Recurses depth-first but stops at any child holding a HingeJoint2D, so joints nested
		// under it keep their limits.
		foreach(Transform r in root) {
			if(r.GetComponent<HingeJoint2D>()) {
				r.GetComponent<HingeJoint2D>().useLimits = state;
				continue;
			}
				ChangeRotationLimits(r, state);
		}

}
}
