using UnityEngine;

/// <summary>
/// Base of the scripted scares; each decides when it may fire and what it does then.
/// </summary>
public abstract class HorrorEventObject : MonoBehaviour {

    public abstract void activeEvent();

    public abstract bool checkCondition();

    public abstract bool isTrigger();
}
