/*
 * Manages the four clues. Awake lays out a translucent clue bar with four slots. Start places
 * clues 0, 2 and 3 at one of three random marker objects each, while clue 1 keeps its scene
 * position. showPopup and closePopup show or hide a clue's content image over the whole screen.
 * obtainClue lights the clue's slot and bumps the character's clue count, and the fourth clue
 * unlocks the ending room door.
 */
using UnityEngine;

public class ClueController : MonoBehaviour {

    public GameObject[] clueTransform0 = new GameObject[3];
    public GameObject[] clueTransform2 = new GameObject[3];
    public GameObject[] clueTransform3 = new GameObject[3];
    public GUITexture[] clueBase = new GUITexture[4];
    public AudioClip showClueSound;

    private TouchManager touchManager;
    private RigidbodyFPSController mainCharacter;
    private EndingHandler endingHandler;
    /// <summary>
    /// Indexed by clueID, so every clueID passed to the public methods must be 0 to 3.
    /// </summary>
    private ClueObject[] clueList = new ClueObject[4];
    private GUITexture clueBarPad;
    private Color clueHighlightColor;
    private Texture2D content;
    /// <summary>
    /// -1 while no popup is open; otherwise the clueID whose image is shown.
    /// </summary>
    private int currentPopupClueID = -1;
    private bool show = false;
    private Rect popupRect;

    void Awake()
    {
        clueBarPad = GameObject.Find("clueBarPad").GetComponent<GUITexture>();
        clueBase[0] = GameObject.Find("clueBase0").GetComponent<GUITexture>();
        clueBase[1] = GameObject.Find("clueBase1").GetComponent<GUITexture>();
        clueBase[2] = GameObject.Find("clueBase2").GetComponent<GUITexture>();
        clueBase[3] = GameObject.Find("clueBase3").GetComponent<GUITexture>();

        // The bar covers the right third of the screen. At a width of 1080 it starts at x 720 and
        // is 360 wide and 80 tall.
        Rect barPadRect = new Rect(
            (float)(2.0 * Screen.width / 3.0),
            0,
            (float)(Screen.width / 3.0),
            (float)(Screen.width / 13.5));
        clueBarPad.pixelInset = barPadRect;
        Color padColor = clueBarPad.color;
        padColor.a = 0.3f;
        padColor.r = 0.2f;
        padColor.g = 0.2f;
        padColor.b = 0.2f;
        clueBarPad.color = padColor;

        for (int i = 0; i < 4; i++)
        {
            // Slots sit 7/81 of the width apart and are 1/13.5 wide. At a width of 1080 they start
            // at 720, 813.3, 906.7 and 1000 and are each 80 wide, so the last slot ends exactly at
            // the screen edge.
            float slotOffset = i * 7 * Screen.width / 81.0f;

            Rect clueBaseRect = new Rect(
                (float)(2.0 * Screen.width / 3.0 + slotOffset),
                0,
                (float)(Screen.width / 13.5),
                (float)(Screen.width / 13.5));
            clueBase[i].pixelInset = clueBaseRect;
            clueBase[i].color = padColor;
        }

        // The highlight keeps the pad's grey and 0.3 alpha but raises red to 1.
        padColor.r = 1.0f;
        clueHighlightColor = padColor;
    }
	
	void Start () {
        mainCharacter = GameObject.Find("Main_Character").GetComponent<RigidbodyFPSController>();
        touchManager = GameObject.Find("Main Camera").GetComponent<TouchManager>();
        endingHandler = GameObject.Find("Ending_Colider").GetComponent<EndingHandler>();

        popupRect = new Rect(0, 0, Screen.width, Screen.height);

        clueList[0] = GameObject.Find("Clue0").GetComponent<ClueObject>();
        clueList[1] = GameObject.Find("Clue1").GetComponent<ClueObject>();
        clueList[2] = GameObject.Find("Clue2").GetComponent<ClueObject>();
        clueList[3] = GameObject.Find("Clue3").GetComponent<ClueObject>();

        // 단서 출현 위치 랜덤 초기화
        int r0 = Random.Range(0, 3);
        // Random.Range on ints leaves out the upper bound, so each index is 0, 1 or 2 and picks
        // one of the three markers.
        int r2 = Random.Range(0, 3);
        int r3 = Random.Range(0, 3);

        clueList[0].transform.position = clueTransform0[r0].transform.position;
        clueList[0].transform.rotation = clueTransform0[r0].transform.rotation;

        clueList[2].transform.position = clueTransform2[r2].transform.position;
        clueList[2].transform.rotation = clueTransform2[r2].transform.rotation;

        clueList[3].transform.position = clueTransform3[r3].transform.position;
        clueList[3].transform.rotation = clueTransform3[r3].transform.rotation; 
    }

    void OnGUI()
    {
        if (show)
        {
            // ScaleToFit keeps the clue image's aspect ratio inside the full-screen rect.
            GUI.DrawTexture(popupRect, content, ScaleMode.ScaleToFit);
        }
    }

    public bool showPopup(int clueID)
    {
        bool obtainedCheck = clueList[clueID].isObtained();
     
        // Returns false if the clue isn't obtained yet or is already on screen, so asking again
        // for the open clue replays no sound.
        if (obtainedCheck && currentPopupClueID != clueID)
        {
            content = clueList[clueID].clueContent;
            show = true;
            audio.PlayOneShot(showClueSound, 0.5f);
            currentPopupClueID = clueID;
            return true;
        }
        else
        {
            return false;
        }
    }

    public void closePopup()
    {
        show = false;
        audio.PlayOneShot(showClueSound, 0.5f);
        // Resetting to -1 lets the same clue be opened again later.
        currentPopupClueID = -1;
    }

    public void obtainClue(int clueID)
    {
        highlightClue(clueID);

        mainCharacter.increaseObtainedClueNumber();
        // The count lives on the character. The check is for exactly 4, so only the call that
        // brings it to 4 opens the door.
        if (mainCharacter.getObtainedClueNumber() == 4)
        {
            endingHandler.openEndingRoomDoor();
        }
    }

    public void highlightClue(int clueID)
    {
        clueBase[clueID].color = clueHighlightColor;
    }
}
