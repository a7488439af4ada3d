/*
 * Base for things the player can use; each subclass decides in activeObject what using it does.
 */
using UnityEngine;

public abstract class FieldObject : MonoBehaviour{


    public abstract void activeObject();
}
