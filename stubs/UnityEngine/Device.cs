// Stand-in for the Unity engine: time, screen, touch and key input, the application and the camera.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.FRAME_TIME;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    /// <summary>Positions in pixels, y up from the bottom of the screen.</summary>
    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static int touchCount => Engine.touches.Count;

        public static Touch GetTouch(int index) => Engine.touches[index];

        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);

        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>The game's target.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static string loadedLevelName { get; internal set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingLevel = name;

        public static void Quit()
        {
            Engine.print("quit");
            Engine.quitting = true;
        }
    }

    /// <summary>A perspective camera; fieldOfView is the vertical angle in degrees.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The newest enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera found = null;
                foreach (Camera camera in Engine.all<Camera>())
                    if (camera.enabled)
                        found = camera;
                return found;
            }
        }

        private float pixelsPerUnit => Screen.height / 2 / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 along = new Vector3(position.x - Screen.width / 2, position.y - Screen.height / 2, pixelsPerUnit);
            return new Ray(transform.position, transform.rotation * along);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = pixelsPerUnit / local.z;
            return new Vector3(Screen.width / 2 + local.x * scale, Screen.height / 2 + local.y * scale, local.z);
        }
    }
}
