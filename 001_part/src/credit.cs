using System;
using UnityEngine;

[Serializable]
public partial class credit : MonoBehaviour
{
    public Texture2D backImage;
    public int buttonWidth, buttonHeight, spacing;

    public credit()
    {
        buttonWidth = 50;
        buttonHeight = 50;
        spacing = 0;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        // The area is 100 pixels tall, as tall as the button, so any spacing pushes part of the
        // button out of it.
        GUILayout.BeginArea(new Rect(5, 5, 100, 100));
        GUILayout.Space(spacing);

        // Tapping the back image loads the scene named "menu".
        if (GUILayout.Button(backImage, GUILayout.Height(100)))
            Application.LoadLevel("menu");

        GUILayout.EndArea();
    }
}
