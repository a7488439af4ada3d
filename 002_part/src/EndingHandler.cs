/*
 * Loads the scene named ending when Main_Character enters this trigger. It also passes
 * ClueController's unlock call on to the EndingRoomDoor it finds by name.
 */
using UnityEngine;

public class EndingHandler : MonoBehaviour {

    private EndingRoomDoor endingRoomDoor;

    void Start()
    {
        endingRoomDoor = GameObject.Find("EndingRoomDoor").GetComponent<EndingRoomDoor>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Main_Character")
        {
            showEnding();
        }
    }

    public void openEndingRoomDoor()
    {
        endingRoomDoor.enableDoor();
    }

    private void showEnding()
    {
        Application.LoadLevel("ending");
    }
}
