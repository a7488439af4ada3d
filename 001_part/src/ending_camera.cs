/*
 * Plays a timed ending sequence: three chained countdowns drive a blinking overlay image, audio
 * muting, a field-of-view ease and a final return to the menu level. myTimer1 runs from Start;
 * myTimer2 counts only while myTimer1 is below zero, and myTimer3 only while myTimer2 is below
 * zero. Within each frame the checks run in order, so the last true condition sets the image and
 * mute state.
 */
using System;
using UnityEngine;

[Serializable]
public partial class ending_camera : MonoBehaviour
{
    public GUITexture blinkImage;
    public AudioClip music1, music2;
    public float myTimer1, myTimer2, myTimer3, zoom, normal, smooth;

    public ending_camera()
    {
        myTimer1 = 7;
        myTimer2 = 15;
        myTimer3 = 4;
        zoom = 20;
        normal = 60;
        smooth = 0.1f;
    }

    public virtual void Start()
    {
        blinkImage.enabled = true;

        audio.clip = music1;
        audio.Play();
    }

    public virtual void Update()
    {
        // Decrements only while positive, so it stops once it reaches zero or below.
        if (myTimer1 > 0)
            myTimer1 -= Time.deltaTime;

        if (myTimer1 < 4)
        {
            blinkImage.enabled = false;
            audio.mute = false;
        }

        if (myTimer1 < 1.5)
        {
            blinkImage.enabled = true;
            audio.mute = true;
        }

        // Example: at 1.42 the 4, 1.5 and 1.45 checks pass and the 1.4 check fails, so the image
        // ends hidden and audio unmuted; these 0.05 second steps make a quick blink.
        if (myTimer1 < 1.45)
        {
            blinkImage.enabled = false;
            audio.mute = false;
        }

        if (myTimer1 < 1.4)
        {
            blinkImage.enabled = true;
            audio.mute = true;
        }

        if (myTimer1 < 1.35)
        {
            blinkImage.enabled = false;
            audio.mute = false;
        }

        if (myTimer1 < 1.3)
            blinkImage.enabled = true;

        if (myTimer1 < 0)
        {
            // Lerp with a small factor eases the field of view toward normal (60) a little each
            // frame rather than reaching it at once.
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, normal, Time.deltaTime * smooth);
            myTimer2 -= Time.deltaTime;
        }

        if (myTimer1 < 0)
            blinkImage.enabled = true;

        if (myTimer2 < 14)
        {
            blinkImage.enabled = false;
            audio.mute = false;
        }

        if (myTimer2 < 13)
            blinkImage.enabled = true;

        if (myTimer2 < 11.55)
            blinkImage.enabled = false;

        if (myTimer2 < 10.55)
            blinkImage.enabled = true;

        if (myTimer2 < 9.55)
            blinkImage.enabled = false;

        if (myTimer2 < 8.5)
            blinkImage.enabled = true;

        if (myTimer2 < 8)
            blinkImage.enabled = false;

        if (myTimer2 < 7.5)
            blinkImage.enabled = true;

        if (myTimer2 < 7)
            blinkImage.enabled = false;

        if (myTimer2 < 6)
            blinkImage.enabled = true;

        if (myTimer2 < 5.5)
            blinkImage.enabled = false;

        if (myTimer2 < 5)
            blinkImage.enabled = true;

        if (myTimer2 < 4.5)
            blinkImage.enabled = false;

        if (myTimer2 < 4.5)
            blinkImage.enabled = true;

        if (myTimer2 < 4)
            blinkImage.enabled = false;

        if (myTimer2 < 1.4)
        {
            blinkImage.enabled = true;
            audio.mute = true;
        }

        // myTimer2 was already reduced by deltaTime this frame, so adding it back gives last
        // frame's value; the clip restarts only on the frame that crosses 1.39, e.g. 1.40 falling
        // to 1.38.
        if (myTimer2 < 1.39f && myTimer2 + Time.deltaTime >= 1.39f)
        {
            audio.clip = music2;
            audio.Play();
        }

        if (myTimer2 < 1.35)
        {
            blinkImage.enabled = false;
            audio.mute = false;
        }

        if (myTimer2 < 1.3)
        {
            blinkImage.enabled = true;
            audio.mute = true;
        }

        if (myTimer2 < 1.25)
        {
            blinkImage.enabled = false;
            audio.mute = false;
        }

        if (myTimer2 < 0)
        {
            blinkImage.enabled = true;
            audio.mute = true;

            myTimer3 -= Time.deltaTime;
        }

        // About four seconds after myTimer2 goes negative, the menu level loads.
        if (myTimer3 < 0)
            Application.LoadLevel("menu");
    }
}
