/*
 * Shows a pause window with Resume and Quit image buttons. On Android the back key sets paused in
 * Update, and OnGUI draws the window through windowFunc while paused.
 */
using UnityEngine;

public class CameraGUI : MonoBehaviour {
    public Texture2D pauseImage, resumeImage, quitImage;
    private bool paused = false;
    private bool waited = true;
    private Rect windowRect;

    void Start()
    {
        // Centers a 250x500 window. On a 1280x720 screen it starts at (515, 110).
        windowRect = new Rect(Screen.width / 2 - 125, Screen.height / 2 - 250, 250, 500);
    }

    void waiting()
    {
        waited = false;
    }

	void Update () {
        if (Application.platform == RuntimePlatform.Android && waited && Input.GetKey(KeyCode.Escape))
        {
            if (paused)
            {
                paused = false;
            }
            else
            {
                paused = true;
            }

            // GetKey stays true on every frame the key is held, so clearing waited stops paused
            // from flipping on each frame. Only the Resume button sets waited back to true.
            waited = false;
        }
	}

    void OnGUI()
    {
        if (paused)
        {
            windowRect = GUI.Window(0, windowRect, windowFunc, string.Empty, GUIStyle.none);
        }
    }

    void windowFunc(int id)
    {
        if (GUILayout.Button(resumeImage, GUILayout.Height(250f)))
        {
            paused = false;
            waited = true;
        }
        if (GUILayout.Button(quitImage, GUILayout.Height(250f)))
        {
            Application.Quit();
        }
    }
}
