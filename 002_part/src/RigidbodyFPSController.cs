/*
 * Moves the player as a rigidbody steered by the TouchManager joystick. FixedUpdate works only
 * while grounded: it pushes the velocity toward the joystick direction in the camera's horizontal
 * frame, limiting the change per step, and it always applies its own gravity. OnCollisionStay sets
 * grounded, and FixedUpdate clears it after each step. Update raises the hand object while the
 * joystick reports double and lowers it otherwise. The class also holds the match and clue counts
 * that MatchController and ClueController read and change.
 */
using UnityEngine;

[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Rigidbody))]
public class RigidbodyFPSController : MonoBehaviour {

    public AudioClip walkAudioClip;
    public AudioClip runAudioClip;

    private GameObject cameraObject;
    private TouchManager touchManager;

    private float speed = 2.2f;
    private float jumpHeight;
    private float gravity = 10.0f;

    private bool grounded;

    private Vector3 targetVelocity;
    private Vector3 forward;
    private Vector3 right;

    private GameObject hand;

    private float maxVelocityChange = 1.5f;
    private const float MIN_HAND_POS = 0.0f;
    private const float MAX_HAND_POS = 0.2f;
    private const float HAND_TRANS_SPEED = 2.0f;
    private bool handState = false;
    private bool handanim = false;

    /// <summary>
    /// The player starts with 10 matches.
    /// </summary>
    private int obtainedMatchNumber = 10;
    private int obtainedClueNumber = 0;

    /// <summary>
    /// 일시 정지된 시간 체크용 ( 오디오 구간 제어 )
    /// </summary>
    private bool groundedPause = false;
    private bool isPlaySound = false;

    void Awake()
    {
        rigidbody.freezeRotation = true;
        // Built-in gravity is off; FixedUpdate adds its own downward force instead.
        rigidbody.useGravity = false;

        targetVelocity = new Vector3(0, 0, 0);
        forward = new Vector3(0, 0, 0);
        right = new Vector3(0, 0, 0);
    }

    void Start()
    {
        cameraObject = GameObject.Find("Main Camera");
        touchManager = cameraObject.GetComponent<TouchManager>();

        hand = GameObject.Find("hand");
    }

    void Update()
    {
        float handHeight = hand.transform.localPosition.y;

        if (touchManager.getJoystickIsDouble())
        {
            // Skips the work once the hand is fully up and not moving.
            if (!handState || handanim)
            {
                // The hand climbs 2 units per second. At 60 frames per second that is about 0.033
                // per frame, so it reaches 0.2 in about six frames. It moves only while the next
                // step stays below the top, and otherwise snaps to exactly MAX_HAND_POS.
                if (handHeight + HAND_TRANS_SPEED * Time.deltaTime < MAX_HAND_POS)
                {
                    hand.transform.Translate(0, HAND_TRANS_SPEED * Time.deltaTime, 0);
                    handanim = true;
                }
                else if (handanim)
                {
                    Vector3 tempVector = hand.transform.localPosition;
                    tempVector.y = MAX_HAND_POS;
                    hand.transform.localPosition = tempVector;

                    handState = true;
                    handanim = false;
                }
            }
        }

        if (!touchManager.getJoystickIsDouble())
        {
            if (handState || handanim)
            {
                // On the way down the last step can take y below MIN_HAND_POS; the next frame sees
                // that and snaps it to exactly MIN_HAND_POS.
                if (handHeight > MIN_HAND_POS)
                {
                    hand.transform.Translate(0, -HAND_TRANS_SPEED * Time.deltaTime, 0);
                    handanim = true;
                }
                else if (handanim)
                {
                    Vector3 tempVector = hand.transform.localPosition;
                    tempVector.y = MIN_HAND_POS;
                    hand.transform.localPosition = tempVector;

                    handState = false;
                    handanim = false;
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (grounded)
        {
            // Resumes the step sound that was paused while airborne, but only if step sounds are
            // switched on.
            if (groundedPause && isPlaySound)
            {
                audio.Play();
                groundedPause = false;
            }

            setVelocity();

            // A joystick value of 1 forward gives a target speed of 2.2 along the camera's flat
            // forward.
            targetVelocity *= speed;

            Vector3 velocity = rigidbody.velocity;
            Vector3 velocityChange = (targetVelocity - velocity);
            // Starting from rest with a target of 2.2 on x, this step adds 1.5 and the next adds
            // the remaining 0.7.
            velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
            velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
            // Zeroing y leaves vertical motion to gravity and collisions.
            velocityChange.y = 0;

            rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
        }
        else
        {
            // Any step without contact pauses the step sound, and groundedPause lets it resume on
            // landing.
            audio.Pause();
            groundedPause = true;
        }

        // Force scaled by mass gives an acceleration of 10 whatever the mass.
        rigidbody.AddForce(new Vector3(0, -gravity * rigidbody.mass, 0));

        // grounded is cleared after every step. It stays true next step only if a collision was
        // still in contact, and any contact counts, walls included.
        grounded = false;
    }

    void OnCollisionStay()
    {
        grounded = true;
    }

    void setVelocity()
    {
        Vector2 v = touchManager.getJoystickPosition();

        forward.x = cameraObject.transform.forward.x;
        // y stays 0 from Awake, so only the camera's horizontal heading matters. Normalizing means
        // looking up or down doesn't slow walking, though looking straight down gives a zero
        // direction.
        forward.z = cameraObject.transform.forward.z;

        right.x = cameraObject.transform.right.x;
        right.z = cameraObject.transform.right.z;

        forward = forward.normalized;
        right = right.normalized;

        targetVelocity = forward * v.y + right * v.x;

    }

    public void increaseObtainedMatchNumber(int number)
    {
        obtainedMatchNumber += number;
    }

    public void decreaseObtainedMatchNumber()
    {
        obtainedMatchNumber--;
    }

    public int getObtainedMatchNumber()
    {
        return obtainedMatchNumber;
    }

    public void increaseObtainedClueNumber()
    {
        obtainedClueNumber++;
    }

    public int getObtainedClueNumber()
    {
        return obtainedClueNumber;
    }

    public void playStepSound()
    {
        // The run clip is picked when the joystick reports double; the choice is made only when
        // the sound starts.
        if (touchManager.getJoystickIsDouble())
            audio.clip = runAudioClip;
        else
            audio.clip = walkAudioClip;
        audio.Play();
        audio.loop = true;
        // isPlaySound tells FixedUpdate whether to restart the sound after landing.
        isPlaySound = true;
    }

    public void stopStepSound()
    {
        audio.Stop();
        audio.loop = false;
        isPlaySound = false;
    }
}
