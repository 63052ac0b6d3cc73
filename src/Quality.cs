using UnityEngine;

/// <summary>
/// The scene objects that only the graphics setting shows.
/// </summary>
[System.Serializable]
public class Quality{

	public GameObject[] objects;

}
