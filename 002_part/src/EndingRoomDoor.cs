/*
 * A DoorObject that only plays lockedSound at 0.8 volume until enableDoor is called, and
 * afterwards opens and closes normally.
 */
using UnityEngine;

public class EndingRoomDoor : DoorObject
{

    public AudioClip lockedSound;

    private bool enabledDoor = false;

    public override void activeObject()
    {
        if (enabledDoor)
        {
            base.activeObject();
        }
        else
        {
            audio.PlayOneShot(lockedSound, 0.8f);
        }
    }

    public void enableDoor()
    {
        enabledDoor = true;
    }
}
