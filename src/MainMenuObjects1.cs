/*
 * Empty MonoBehaviour; its Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenuObjects1 : MonoBehaviour
{
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
}
