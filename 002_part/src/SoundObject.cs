/*
 * Using the object while its audio is playing stops it; otherwise it loads sound and plays it from
 * the start.
 */
using UnityEngine;

public class SoundObject : FieldObject {

    public AudioClip sound;

	public override void activeObject () {
        if (audio.isPlaying)
        {
            audio.Stop();
        }
        else
        {
            audio.clip = sound;
            audio.Play();
        }
    }
}
