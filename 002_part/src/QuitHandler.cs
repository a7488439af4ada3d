using UnityEngine;

public class QuitHandler : MonoBehaviour {
    public Texture2D pauseImage, resumeImage, quitImage;

    private TouchManager touchManager;
    private Rect windowRect;
    private bool show = false;

    void Start()
    {
        windowRect = new Rect(Screen.width / 2 - 125, Screen.height / 2 - 250, 250, 500);
        touchManager = GameObject.Find("Main Camera").GetComponent<TouchManager>();
    }

    void OnGUI()
    {
        if (show)
        {
            windowRect = GUI.Window(0, windowRect, windowFunc, string.Empty, GUIStyle.none);
        }
    }

    void windowFunc(int id)
    {
        if (GUILayout.Button(resumeImage, GUILayout.Height(250f)))
        {
            show = false;
            // Resume sets the touch state back to playing.
            touchManager.setState(TouchManager.STATE_PLAY);
        }
        if (GUILayout.Button(quitImage, GUILayout.Height(250f)))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Only shows the window; the touch state is set back to playing when Resume is pressed there.
    /// </summary>
    public void showPopup()
    {
        show = true;
    }

    public void resume()
    {
        show = false;
    }

    public void quit()
    {
        Application.Quit();
    }
}
