/*
 * A DoorObject that plays lockedSound at 0.8 volume until setAlive is called, as HeadGhostedClue
 * does when used, and afterwards works as a normal door.
 */
using UnityEngine;

public class LastDoorObject : DoorObject
{
    public AudioClip lockedSound;
    private bool isAlive = false;

    public override void activeObject()
    {
        if (isAlive)
        {
            base.activeObject();
        }
        else
        {
            audio.PlayOneShot(lockedSound, 0.8f);
        }
    }

    public void setAlive()
    {
        isAlive = true;
    }
}
