/*
 * Declares an empty script component with no fields or messages of its own.
 */
using UnityEngine;

[System.Serializable]
public class Keyboard : MonoBehaviour {
}
