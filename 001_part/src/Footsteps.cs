/*
 * MonoBehaviour whose constructor, Start, Update and Main are all empty, so it does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Footsteps : MonoBehaviour
{
    public Footsteps()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
