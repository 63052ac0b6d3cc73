/*
 * Serializable left and right bounds, compared against x positions by the generator.
 */
using UnityEngine;


[System.Serializable]
public class Limits{
	
	public float left;
	public float right;

}
