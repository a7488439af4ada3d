/*
 * One-time scare. When Main_Character enters this trigger while available is true, the door on
 * door_bang is toggled and bangSound plays from that door's AudioSource. Clearing available makes
 * checkCondition block later entries.
 */
using UnityEngine;

public class DoorBangGhost : HorrorEventObject
{
    private DoorObject ghostedDoor;
    public AudioClip bangSound;
    private bool available = true;

    void Start()
    {
        ghostedDoor = GameObject.Find("door_bang").GetComponent<DoorObject>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (checkCondition() && other.gameObject.name == "Main_Character")
        {
            activeEvent();
        }
    }

    public override void activeEvent()
    {
        ghostedDoor.activeObject();
        // The door's activeObject has just set and played its open or close clip; setting
        // bangSound here replaces it.
        ghostedDoor.gameObject.audio.clip = bangSound;
        ghostedDoor.gameObject.audio.Play();
        available = false;
    }

    public override bool checkCondition()
    {
        return available;
    }

    public override bool isTrigger()
    {
        return true;
    }
}
