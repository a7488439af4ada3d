/*
 * Shows a loading image on the attached GUITexture, gated by the static LoadingScreenOn flag that
 * menu_cube sets before loading a level. Start hides the texture and clears the flag; Update shows
 * it again while the flag is true.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Loading_Screen : MonoBehaviour
{
    public static bool LoadingScreenOn;
    public Texture2D loadingImage1, loadingImage2, loadingImage3;

    static Loading_Screen()
    {
        LoadingScreenOn = true;
    }

    public virtual void Start()
    {
        if (LoadingScreenOn)
        {
            LoadingScreenOn = false;
            guiTexture.enabled = false;
        }
    }

    public virtual void Update()
    {
        if (LoadingScreenOn)
            guiTexture.enabled = true;
    }

    public virtual void OnGUI()
    {
        // Integer Range excludes the maximum, so this yields 0, 1 or 2, picking a fresh image on
        // each OnGUI call.
        int loadingImage = UnityEngine.Random.Range(0, 3);

        if (loadingImage == 0)
            guiTexture.texture = loadingImage1;
        else if (loadingImage == 1)
            guiTexture.texture = loadingImage2;
        else if (loadingImage == 2)
            guiTexture.texture = loadingImage3;
    }
}
