// Stand-in for the Unity engine: sound and the screen's pictures, texts and buttons. Nothing is heard or
// drawn: sounds print a line as they start or stop, and what is drawn goes to Engine.screen.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        /// <summary>Silences every source that does not ignore it.</summary>
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool isPlaying;
        public bool ignoreListenerPause;

        public void Play()
        {
            isPlaying = true;
            say("play", clip);
        }

        public void Stop()
        {
            if (isPlaying)
                say("stop", clip);
            isPlaying = false;
        }

        public void Pause() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => say("oneshot", clip);

        private void say(string what, AudioClip sound)
        {
            if (!AudioListener.pause || ignoreListenerPause)
                Engine.print(what + " " + sound?.name + " on " + name);
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public enum ScaleMode { StretchToFill, ScaleToFit }

    public class GUIStyle
    {
        public static GUIStyle none => new GUIStyle();
    }

    public class GUILayoutOption
    {
        internal float height;
    }

    /// <summary>A picture on the screen; pixelInset is in pixels, y up from the bottom.</summary>
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    public class GUIText : Behaviour
    {
        public string text;
        public int fontSize;
        public Vector2 pixelOffset;
    }

    /// <summary>Called from OnGUI; rectangles are in pixels, y down from the top.</summary>
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) =>
            Engine.drawn.Add("texture " + image?.name + " at " + position);

        public static void Label(Rect position, string text, GUIStyle style) =>
            Engine.drawn.Add("label " + text + " at " + position);

        /// <summary>Runs func at once, its layout starting at the window's corner.</summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            GUILayout.BeginArea(clientRect);
            func(id);
            GUILayout.EndArea();
            return clientRect;
        }
    }

    /// <summary>Stacks buttons down from the area's corner, each as wide as the area.</summary>
    public static class GUILayout
    {
        private static Rect area = new Rect(0, 0, Screen.width, Screen.height);
        private static float used;

        public static void BeginArea(Rect screenRect)
        {
            area = screenRect;
            used = 0;
        }

        public static void EndArea() => BeginArea(new Rect(0, 0, Screen.width, Screen.height));

        public static void Space(float pixels) => used += pixels;

        public static GUILayoutOption Height(float height) => new GUILayoutOption { height = height };

        /// <summary>True when a touch begins this frame inside the part of the button that the area shows.</summary>
        public static bool Button(Texture image, params GUILayoutOption[] options)
        {
            Rect button = new Rect(area.x, area.y + used, area.width, options[0].height);
            used += button.height;
            Engine.drawn.Add("button " + image?.name + " at " + button);
            foreach (Touch touch in Engine.touches)
            {
                Vector3 point = new Vector3(touch.position.x, Screen.height - touch.position.y, 0);
                if (touch.phase == TouchPhase.Began && button.Contains(point) && area.Contains(point))
                    return true;
            }
            return false;
        }
    }
}
