/*
 * A pickup worth matchNumber matches. The first activeObject call passes that count to
 * MatchController, destroys the visible matchObject, plays this object's audio and turns off the
 * collider. Later calls do nothing.
 */
using UnityEngine;

public class MatchObject : FieldObject {

    public int matchNumber;
    public GameObject matchObject;
    private MatchController matchController;

    private bool obtained = false;

	void Start () {
        matchController = GameObject.Find("ControlObject").GetComponent<MatchController>();
	}

    public override void activeObject()
    {
        if (!obtained)
        {
            matchController.obtainMatch(matchNumber);
            GameObject.Destroy(matchObject);
            audio.Play();

            collider.enabled = false;

            obtained = true;
        }
    }
}
