/*
 * Plays this object's audio at random gaps of 100 to 150 seconds of game time. nextTime starts at
 * 0, so the first play also comes 100 to 150 seconds in.
 */
using UnityEngine;

public class PianoDriver : MonoBehaviour {

    private float nextTime;

    void Start() {
        nextTime += Random.Range(100f, 150f);
    }
	
	void Update () {
        if (nextTime < Time.time)
        {
            // Adds to the scheduled time rather than the current time, so a late frame doesn't
            // push later plays back.
            nextTime += Random.Range(100f, 150f);
            audio.Play();
        }
	}
}
