using System;
using UnityEngine;
 
[Serializable]
public class ReloadLevel : MonoBehaviour
{
	// Use this for initialization
	public virtual void  Start () {
	
	}
	
	// Update is called once per frame
	public virtual void  Update () {
	
	}
	
	public virtual void  Reload ()
    {
		// Loads the first scene in the build list, which restarts the game.
		Application.LoadLevel(0);
	}

	public virtual void Main() {}
}
