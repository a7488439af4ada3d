using UnityEngine;

public class FPSDisplayScript : MonoBehaviour
{
    private float timeA;
    public int fps;
    public int lastFPS;
    public GUIStyle textStyle;

    void Start()
    {
        timeA = Time.timeSinceLevelLoad;
        // The display stays alive across scene loads, but timeSinceLevelLoad starts again in each
        // scene.
        DontDestroyOnLoad(this);
    }

    void Update()
    {
        // Counts frames for just over one second of level time; the +1 below adds the frame that
        // ends the window.
        if (Time.timeSinceLevelLoad - timeA <= 1)
        {
            fps++;
        }

        else
        {
            lastFPS = fps + 1;
            timeA = Time.timeSinceLevelLoad;
            fps = 0;
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(450, 5, 30, 30), "" + lastFPS, textStyle);
    }
}
