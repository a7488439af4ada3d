using UnityEngine;

/// <summary>
/// Reads the touches of the play scene. The left half of the screen is the joystick (a touch that
/// begins soon after the last one ended runs), the right half looks around and touches field
/// objects, and the use-match button, the clue slots, the quit window and the game over screen take
/// the touches in their own states.
/// </summary>
public class TouchManager : MonoBehaviour {

    // 0 playing, 1 quit window open, 2 clue popup open, 3 game over
    public const int STATE_PLAY = 0;
    private const int STATE_QUIT = 1;
    private const int STATE_CLUE = 2;
    public const int STATE_GAMEOVER = 3;

    private const float JOYSTICK_RADIUS = 100.0f;
    private const float DOUBLE_TOUCH_TIME = 0.3f;
    private const float TOUCH_DISTANCE = 3.0f;
    private const float LOOK_SPEED = 0.2f;
    private const float MAX_PITCH = 80.0f;
    private const int NO_FINGER = -1;

    private RigidbodyFPSController mainCharacter;
    private ClueController clueController;
    private MatchController matchController;
    private QuitHandler quitHandler;
    private GameoverHandler gameoverHandler;

    private int state = STATE_PLAY;
    private int joystickFinger = NO_FINGER;
    private int lookFinger = NO_FINGER;
    private int matchFinger = NO_FINGER;
    private Vector2 joystickCentre;
    private Vector2 joystickPosition;
    private bool joystickIsDouble = false;
    private float lastJoystickEndTime = -DOUBLE_TOUCH_TIME;
    private float yaw;
    private float pitch;

    void Start()
    {
        mainCharacter = GameObject.Find("Main_Character").GetComponent<RigidbodyFPSController>();
        GameObject controlObject = GameObject.Find("ControlObject");
        clueController = controlObject.GetComponent<ClueController>();
        matchController = controlObject.GetComponent<MatchController>();
        quitHandler = GetComponent<QuitHandler>();
        gameoverHandler = GetComponent<GameoverHandler>();

        yaw = transform.eulerAngles.y;
        pitch = transform.eulerAngles.x;
        if (pitch > 180)
        {
            pitch -= 360;
        }
    }

    void Update()
    {
        if (state == STATE_PLAY && Input.GetKey(KeyCode.Escape))
        {
            quitHandler.showPopup();
            setState(STATE_QUIT);
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            bool began = touch.phase == TouchPhase.Began;
            bool ended = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;

            // In the quit window's state the touches are left to its buttons.
            if (state == STATE_PLAY)
            {
                playTouch(touch, began, ended);
            }
            else if (began && state == STATE_GAMEOVER)
            {
                gameoverHandler.quit();
            }
            else if (began && state == STATE_CLUE)
            {
                clueController.closePopup();
                setState(STATE_PLAY);
            }

            if (ended && touch.fingerId == matchFinger)
            {
                matchFinger = NO_FINGER;
                matchController.useMatchBtn.color = matchController.useMatchIdleColor;
            }
        }
    }

    private void playTouch(Touch touch, bool began, bool ended)
    {
        if (began)
        {
            beginTouch(touch);
        }
        else if (touch.fingerId == joystickFinger && ended)
        {
            lastJoystickEndTime = Time.time;
            releaseJoystick();
        }
        else if (touch.fingerId == joystickFinger)
        {
            joystickPosition = (touch.position - joystickCentre) / JOYSTICK_RADIUS;
            if (joystickPosition.magnitude > 1)
            {
                joystickPosition = joystickPosition.normalized;
            }
        }
        else if (touch.fingerId == lookFinger && ended)
        {
            lookFinger = NO_FINGER;
        }
        else if (touch.fingerId == lookFinger)
        {
            yaw += touch.deltaPosition.x * LOOK_SPEED;
            pitch = Mathf.Clamp(pitch - touch.deltaPosition.y * LOOK_SPEED, -MAX_PITCH, MAX_PITCH);
            transform.eulerAngles = new Vector3(pitch, yaw, 0);
        }
    }

    private void beginTouch(Touch touch)
    {
        if (matchController.useMatchBtn.HitTest(touch.position))
        {
            matchFinger = touch.fingerId;
            matchController.useMatchBtn.color = matchController.useMatchTouchColor;
            matchController.useMatch();
            return;
        }

        for (int i = 0; i < clueController.clueBase.Length; i++)
        {
            if (clueController.clueBase[i].HitTest(touch.position))
            {
                if (clueController.showPopup(i))
                {
                    setState(STATE_CLUE);
                }
                return;
            }
        }

        if (touch.position.x < Screen.width / 2)
        {
            joystickFinger = touch.fingerId;
            joystickCentre = touch.position;
            joystickIsDouble = Time.time - lastJoystickEndTime <= DOUBLE_TOUCH_TIME;
            mainCharacter.playStepSound();
        }
        else
        {
            lookFinger = touch.fingerId;
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit, TOUCH_DISTANCE))
            {
                FieldObject fieldObject = hit.transform.GetComponent<FieldObject>();
                if (fieldObject)
                {
                    fieldObject.activeObject();
                }
            }
        }
    }

    private void releaseJoystick()
    {
        joystickFinger = NO_FINGER;
        joystickPosition = Vector2.zero;
        joystickIsDouble = false;
        mainCharacter.stopStepSound();
    }

    /// <summary>
    /// Out of the playing state the joystick and the look touch are let go.
    /// </summary>
    public void setState(int newState)
    {
        state = newState;
        if (state != STATE_PLAY)
        {
            lookFinger = NO_FINGER;
            if (joystickFinger != NO_FINGER)
            {
                releaseJoystick();
            }
        }
    }

    public Vector2 getJoystickPosition()
    {
        return joystickPosition;
    }

    public bool getJoystickIsDouble()
    {
        return joystickIsDouble;
    }
}
