/*
 * Runs the match that lights the torch. Every half second brightness drops by one, and the
 * Torchelight intensity follows as brightness divided by 33.3. When the flame runs down, useMatch
 * spends one of the character's matches and hides the torch for two seconds. initializeMatch then
 * relights it at 100. Awake lays out the use-match button and count label, and obtainMatch adds
 * picked-up matches.
 */
using UnityEngine;

public class MatchController : MonoBehaviour {

    private const int MIN_MATCH_BRIGHTNESS = 5;
    private const int MAX_MATCH_BRIGHTNESS = 100;
    private const int DELTA_MATCH_BRIGHTNESS = 1;
    private const float MATCH_CONTROL_PERIOD = 0.5f;
    private const float TORCH_RELOAD_TIME = 2.0f;

    public AudioClip useMatchSound;

	public GUITexture useMatchBtn;
	
	private GUIText matchNumber;

    private RigidbodyFPSController mainCharacter;
    private Torchelight torchelight;

    private float lastRepeatTime = 0.0f;

    private GameObject torch;

    private float torchReloadStartTime;
    private float torchReloadEndTime;

    /// <summary>
    /// Starting at 100 gives an intensity of 100/33.3, about 3.0.
    /// </summary>
    private int currentMatchBrightness = MAX_MATCH_BRIGHTNESS;
    private bool reloadEnabled = true;

	public Color useMatchIdleColor;
	public Color useMatchTouchColor;
	
	void Awake()
    {
		useMatchBtn = GameObject.Find("useMatch").GetComponent<GUITexture>();
		matchNumber = GameObject.Find("matchNumber").GetComponent<GUIText>();
		
		// A square button one sixth of the screen height. At a height of 720 it is 120 wide at (0,
		// 600).
		Rect buttonRect = new Rect(
            0,
            (Screen.height - Screen.height / 6f),
            (Screen.height / 6f),
            (Screen.height / 6f));
        useMatchBtn.pixelInset = buttonRect;
		
		useMatchIdleColor = useMatchBtn.color;
		useMatchIdleColor.a = 0.7f;
		useMatchIdleColor.r = 0.4f;
		useMatchIdleColor.g = 0.4f;
		useMatchIdleColor.b = 0.4f;
		useMatchBtn.color = useMatchIdleColor;
		
		// Same as the idle colour with green and blue cut to 0.1, which leaves a red tint.
		useMatchTouchColor = useMatchIdleColor;
		useMatchTouchColor.g = 0.1f;
		useMatchTouchColor.b = 0.1f;
		
		// At a height of 720 the label uses a 60 px font at offset (60, 600).
		matchNumber.fontSize = (int)(Screen.height / 12f);
		matchNumber.pixelOffset = new Vector2((Screen.height / 12f), (Screen.height)-(Screen.height / 6f));
    }

	void Start () {
        mainCharacter = GameObject.Find("Main_Character").GetComponent<RigidbodyFPSController>();
        torchelight = GameObject.Find("Torch").GetComponent<Torchelight>();
        torch = GameObject.Find("torche");

        showCurrentMatchNumber(mainCharacter.getObtainedMatchNumber());
	}
	
	void Update () {
        // 성냥 불 꺼짐 반복
        if (Time.time - lastRepeatTime > MATCH_CONTROL_PERIOD && reloadEnabled)
        {
            // From 100 it takes 95 ticks to reach 5. The next tick drops it to 4 and relights, so
            // one match lasts about 48 seconds.
            if (currentMatchBrightness > MIN_MATCH_BRIGHTNESS)
            {
                decreaseMatchBrightness();
            }
            else if (currentMatchBrightness > 0)
            {
                decreaseMatchBrightness();

                // 성냥이 꺼지는 순간 재점화 시작   
                useMatch();
            }
            else
            {
                // With no matches in hand useMatch does nothing, so this branch runs every half
                // second at brightness 0 until a match is picked up.
                useMatch();
            }

            lastRepeatTime = Time.time;
        }

        // 성냥 공급
        if (Time.time > torchReloadEndTime && !reloadEnabled)
        {
            // After the two-second reload the torch reappears and initializeMatch restores 100.
            // lastRepeatTime was not updated during the reload, so the next frame already takes a
            // tick, to 99.
            torch.renderer.enabled = true;

            initializeMatch();
        }
	}

    public void useMatch()
    {
        // Ignored while a reload is running, so pressing again during those two seconds spends no
        // extra match.
        if (!reloadEnabled)
        {
            return;
        }

        // With no matches left nothing happens and reloadEnabled stays true, so the countdown goes
        // on toward 0.
        int obtainedMatchNumber = mainCharacter.getObtainedMatchNumber();

        // 성냥 개수를 확인해서 재점화
        if (obtainedMatchNumber > 0)
        {
            // 개수 업데이트
            mainCharacter.decreaseObtainedMatchNumber();
            // Pre-decrement shows the new count without reading it back from the character.
            showCurrentMatchNumber(--obtainedMatchNumber);

            torchReloadStartTime = Time.time;
            torchReloadEndTime = torchReloadStartTime + TORCH_RELOAD_TIME;

            // 활성화 상태인 손전등 조작
            reloadEnabled = false;

            torch.renderer.enabled = false;
            // Only the light goes out; currentMatchBrightness keeps its value until
            // initializeMatch, so KillerController keeps seeing it.
            torchelight.IntensityLight = 0;

            audio.PlayOneShot(useMatchSound);
        }
    }

    public void showCurrentMatchNumber(int number)
    {
        matchNumber.text = number.ToString();
    }

    public void initializeMatch()
    {
        currentMatchBrightness = MAX_MATCH_BRIGHTNESS;

        torchelight.IntensityLight = currentMatchBrightness / 33.3f;

        reloadEnabled = true;
    }

    public void decreaseMatchBrightness()
    {
        currentMatchBrightness -= DELTA_MATCH_BRIGHTNESS;

        // At 50 the intensity is 50/33.3, about 1.5.
        torchelight.IntensityLight = currentMatchBrightness / 33.3f;

        // At 0 a further call gives -1, and this puts both brightness and light back to 0.
        if (currentMatchBrightness < 0)
        {
            currentMatchBrightness = 0;
            torchelight.IntensityLight = 0;
        }
    }

    public int getCurrentMatchBrightness()
    {
        return currentMatchBrightness;
    }

    public void obtainMatch(int number)
    {
        mainCharacter.increaseObtainedMatchNumber(number);
        showCurrentMatchNumber(mainCharacter.getObtainedMatchNumber());
    }

}
