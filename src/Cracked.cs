/*
 * Serializable state for one fragment: transform, start and end points, smoke, done flag.
 */
using UnityEngine;

[System.Serializable]
public class Cracked{
	
	public Transform fragment;
	public Vector2 fragment_StartPos;
	public Vector2 fragment_EndPos;

	public GameObject smoke;

	public bool done;
	
}
