/*
 * When the object named Main_Character collides with this rigidbody, the rigidbody is pushed along
 * the collision's relative velocity times five and bucketSound plays once.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(AudioSource))]
public class BucketGhost : MonoBehaviour {

    public AudioClip bucketSound;

	void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Main_Character")
        {
            rigidbody.AddForce(collision.relativeVelocity * 5.0f, ForceMode.VelocityChange);
            audio.PlayOneShot(bucketSound);
        }
    }
}
