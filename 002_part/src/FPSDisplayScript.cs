using UnityEngine;

public class FPSDisplayScript : MonoBehaviour
{
    private float windowStartTime;
    public int fps;
    public int lastFPS;
    public GUIStyle textStyle;

    void Start()
    {
        windowStartTime = Time.time;
        // The display stays alive across scene loads, so it counts in game time, which a load
        // doesn't reset.
        DontDestroyOnLoad(this);
    }

    void Update()
    {
        // Counts frames for just over one second of game time; the +1 below adds the frame that
        // ends the window.
        if (Time.time - windowStartTime <= 1)
        {
            fps++;
        }

        else
        {
            lastFPS = fps + 1;
            windowStartTime = Time.time;
            fps = 0;
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(450, 5, 30, 30), "" + lastFPS, textStyle);
    }
}
