/*
 * Shows the game-over image and plays its sound, and handles the move back to the menu. showPopup
 * switches TouchManager to its game-over state and pauses all other audio. quit swaps the image
 * for a loading one and loads the menu scene.
 */
using UnityEngine;

public class GameoverHandler : MonoBehaviour {

    public Texture2D gameoverPopup;
    public Texture2D quitLoadingPopup;
    public AudioClip gameoverSound;

    private TouchManager touchManager;
    private Rect popupRect;
    private bool show = false;
    private bool loading = false;

	// Use this for initialization
	void Start () {
        popupRect = new Rect(0, 0, Screen.width, Screen.height);
        touchManager = GameObject.Find("Main Camera").GetComponent<TouchManager>();
        // AudioListener.pause is a global setting, so this clears the pause that showPopup set
        // before a scene change.
        AudioListener.pause = false;
	}

    void OnGUI()
    {
        if (show)
        {
            GUI.DrawTexture(popupRect, gameoverPopup, ScaleMode.StretchToFill);
        }
        else if (loading)
        {
            GUI.DrawTexture(popupRect, quitLoadingPopup, ScaleMode.StretchToFill);
        }
    }

    public void showPopup()
    {
        // Guarded by show, so calls repeated every frame (as KillerController makes) start the
        // sound only once.
        if (!show)
        {
            show = true;
            touchManager.setState(TouchManager.STATE_GAMEOVER);
            AudioListener.pause = true;
            audio.clip = gameoverSound;
            // Lets this clip play even though the line above paused every other source.
            audio.ignoreListenerPause = true;
            audio.Play();
        }
    }

    public void quit()
    {
        show = false;
        // loading makes OnGUI draw the quit-loading image in place of the game-over one.
        loading = true;
        GUI.DrawTexture(popupRect, quitLoadingPopup, ScaleMode.StretchToFill);
        Application.LoadLevel("menu");
    }
}
