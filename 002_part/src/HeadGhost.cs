/*
 * Plays bumpSound on any collision whose relative speed is above 1 unit per second.
 */
using UnityEngine;

public class HeadGhost : MonoBehaviour {

    public AudioClip bumpSound;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.relativeVelocity.magnitude > 1.0f)
        {
            audio.PlayOneShot(bumpSound);
        }
    }
}
