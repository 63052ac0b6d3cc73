/*
 * Destroys its own GameObject on the first frame it finds no children left under it.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenuObjects : MonoBehaviour
{
    public GameObject lastSegment;
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        if (transform.childCount == 0)
            Destroy(gameObject);
    }
}
