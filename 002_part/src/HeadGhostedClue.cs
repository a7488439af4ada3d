/*
 * A clue that also sets off a one-time scare. Awake hides four renderers. The first activeObject
 * call does the normal clue pickup, shows those renderers, turns on gravity for the head ghost's
 * rigidbody and plays startleSound. Every call also unlocks LastDoor.
 */
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class HeadGhostedClue : ClueObject {

    public GameObject headGhostObject;

    public GameObject renderObject1;
    public GameObject renderObject2;
    public GameObject renderObject3;
    public GameObject renderObject4;
    public AudioClip startleSound;

    private HeadGhostEvent headGhostEvent;
    private LastDoorObject lastDoorObject;

    void Awake()
    {
        // This is the nested HeadGhostEvent below, used only as a one-time flag and never as a
        // scene component.
        headGhostEvent = new HeadGhostEvent();
        renderObject1.renderer.enabled = false;
        renderObject2.renderer.enabled = false;
        renderObject3.renderer.enabled = false;
        renderObject4.renderer.enabled = false;

        lastDoorObject = GameObject.Find("LastDoor").GetComponent<LastDoorObject>();
    }

    public override void activeObject()
    {
        // Does the clue pickup, which itself does work only once.
        base.activeObject();

        if (headGhostEvent.checkCondition())
        {
            renderObject1.renderer.enabled = true;
            renderObject2.renderer.enabled = true;
            renderObject3.renderer.enabled = true;
            renderObject4.renderer.enabled = true;

            // Switching on gravity lets the head ghost's rigidbody start falling.
            headGhostObject.rigidbody.useGravity = true;
            headGhostEvent.activeEvent();

            audio.PlayOneShot(startleSound);
        }

        // Runs on every call, not just the first; setAlive only sets a flag, so repeats change
        // nothing.
        lastDoorObject.setAlive();
    }

    public class HeadGhostEvent : HorrorEventObject
    {
        /// <summary>
        /// Starts true and activeEvent clears it for good, so checkCondition is true only until the
        /// scare has run once.
        /// </summary>
        private bool available = true;
        public override void activeEvent()
        {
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
}
