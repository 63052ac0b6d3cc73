using UnityEngine;

[System.Serializable]
public class ScrollBackground : MonoBehaviour {

	// While forced, the smoke scrolls at forcedSpeed instead of the world's speed.
	public bool forced;
	public float forcedSpeed;

	void Update () {
		var speed = forced ? forcedSpeed : Globals.globalSpeed;
		var offset = renderer.material.mainTextureOffset;
		offset.x += speed * 0.01f * Time.deltaTime;
		renderer.material.mainTextureOffset = offset;
	}
}
