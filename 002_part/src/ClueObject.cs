/*
 * A clue pickup. The first activeObject call reports clueID to the ClueController on
 * ControlObject, destroys the visible clueObject, plays this object's audio and turns off its
 * collider. Later calls do nothing. isObtained is what ClueController checks before showing the
 * clue.
 */
using UnityEngine;

public class ClueObject : FieldObject {
    public Texture2D clueContent;
    public int clueID;
    public GameObject clueObject;

    private ClueController clueController;
    private bool obtained = false;

    void Start()
    {
        clueController = GameObject.Find("ControlObject").GetComponent<ClueController>();
    }

    public override void activeObject()
    {
        if (!obtained)
        {
            clueController.obtainClue(clueID);

            GameObject.Destroy(clueObject);
            obtained = true;
            audio.Play();

            collider.enabled = false;
        }
    }

    public bool isObtained()
    {
        return obtained;
    }
}
