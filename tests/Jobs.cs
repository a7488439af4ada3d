/*
 * Plays each scene through Host.start and typed Host.run commands (wait, tap, down, move, up, key,
 * axis), then checks the results. Tests inspect three kinds of state: the engine's printed lines,
 * captured in heard; the lines drawn this frame in Engine.screen; and component fields reached by
 * object name. The engine, the static flags such as Loading_Screen.LoadingScreenOn and
 * AudioListener.pause, and the output writer are all static and shared. The assembly attribute
 * therefore runs the tests one at a time. xUnit builds a new Jobs per test, so each test starts
 * with an empty heard.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job run as a user would: the example builds the scene, typed commands drive the frames.
/// </summary>
public class Jobs
{
    /// <summary>
    /// Each is used after "down 0 200 300", so it drags touch 0 by 100 pixels: WALK_BACK to a
    /// smaller y, WALK_LEFT and WALK_RIGHT to a smaller and a larger x.
    /// </summary>
    private const string WALK_BACK = "move 0 200 200", WALK_LEFT = "move 0 100 300", WALK_RIGHT = "move 0 300 300";
    /// <summary>
    /// Collects every line the engine prints for the whole test, across any number of play calls.
    /// </summary>
    private readonly StringWriter heard = new StringWriter();

    public Jobs()
    {
        // Runs before each test, so counts never include an earlier test's output.
        Engine.output = heard;
    }

    /// <summary>
    /// Starting a scene does not clear heard, so later counts in the same test also include the
    /// earlier scene's lines.
    /// </summary>
    private static void play(string scene, params string[] commands)
    {
        Host.start(scene);
        run(commands);
    }

    private static void run(params string[] commands)
    {
        foreach (string command in commands)
            Host.run(command);
    }

    /// <summary>
    /// Counts substring occurrences, not lines; e.g. output "quit x quit" splits into three pieces,
    /// giving 2, and count("music2") matches any line containing it.
    /// </summary>
    private int count(string line) => heard.ToString().Split(line).Length - 1;

    private static bool shown(string part) => Engine.screen.Any(line => line.Contains(part));

    /// <summary>
    /// This fails with a NullReferenceException if no living object has that name.
    /// </summary>
    private static T find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    private static Transform place(string name) => GameObject.Find(name).transform;

    private static string point(string name)
    {
        // Camera.main turns the world position into screen pixels, so the tap lands on the object
        // wherever the camera is.
        Vector3 point = Camera.main.WorldToScreenPoint(place(name).position);
        // Invariant formatting keeps a '.' decimal separator whatever the machine's culture.
        return FormattableString.Invariant($"{point.x} {point.y}");
    }

    [Fact]
    public void menuCubesLoadPlayOrCreditOrQuit()
    {
        play("menu", "wait 0.1");
        // The level loads on the touch going down; no "up" is sent.
        run("down 0 " + point("play_cube"));
        Assert.Equal("Play!", Application.loadedLevelName);
        Assert.True(Loading_Screen.LoadingScreenOn);
        play("menu", "wait 0.1", "tap credit_cube");
        Assert.Equal("Credit", Application.loadedLevelName);
        Assert.False(Loading_Screen.LoadingScreenOn);
        play("menu", "wait 0.1", "tap exit_cube");
        Assert.Equal(1, count("quit"));
    }

    [Fact]
    public void menuCameraOrbitsAndZooms()
    {
        // 50 degrees after 0.2 s means 250 degrees per second at axis value 1, while the camera
        // stays 5 units from the origin.
        play("menu", "axis Mouse X 1", "wait 0.2");
        Transform camera = place("Main Camera");
        Assert.InRange(camera.eulerAngles.y, 49.9f, 50.1f);
        Assert.InRange(camera.position.magnitude, 4.99f, 5.01f);
        run("axis Mouse X 0", "axis Mouse Y 1", "axis Mouse ScrollWheel -10", "wait 0.2");
        // Pitch reads 340 because eulerAngles wraps -20 into 0..360.
        Assert.InRange(camera.eulerAngles.x, 339.9f, 340.1f);
        Assert.InRange(camera.position.magnitude, 1.49f, 1.51f);
        run("axis Mouse ScrollWheel 10", "wait 0.1");
        Assert.InRange(camera.position.magnitude, 4.99f, 5.01f);
    }

    [Fact]
    public void loadingOverlayHidesAtFirstStartAndShowsWhileFlagIsOn()
    {
        // The flag is static, so it is set before start to prove that the menu's first start
        // clears it.
        Loading_Screen.LoadingScreenOn = true;
        play("menu", "wait 0.1");
        Assert.False(Loading_Screen.LoadingScreenOn);
        Assert.False(shown("loadingScreen"));
        run("down 0 " + point("play_cube"));
        // Single requires exactly one loading line, and the pattern allows loadingImage1, 2 or 3.
        Assert.Matches("^guiTexture loadingScreen loadingImage[123] ", Engine.screen.Single(line => line.Contains("loadingScreen")));
    }

    [Fact]
    public void menuBackKeyOpensResumeAndQuitWindow()
    {
        play("menu", "wait 0.1", "key Escape");
        Assert.True(shown("button resumeImage"));
        // These fixed pixels fall on the window's resume button, and 640 235 below falls on its
        // quit button.
        run("tap 640 485");
        Assert.False(shown("button resumeImage"));
        run("key Escape", "tap 640 235");
        Assert.Equal(1, count("quit"));
    }

    [Fact]
    public void creditShowsPicturesAndGoesBack()
    {
        play("Credit", "wait 0.1");
        Assert.True(shown("texture background") && shown("texture credit"));
        run("tap 50 670");
        Assert.Equal("menu", Application.loadedLevelName);
        play("Credit", "wait 0.1", "tap 102 618");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void endingPlaysBlinksAndReturnsToMenu()
    {
        // The times add up: music1 by 1 s, blink off by 4 s, music2 between 20 and 21 s, and the
        // menu loads between 25.8 and 26.1 s.
        play("ending", "wait 1");
        GUITexture blink = find<GUITexture>("blink");
        Assert.Equal(1, count("play music1 on Main Camera"));
        Assert.True(blink.enabled);
        run("wait 3");
        Assert.False(blink.enabled);
        run("wait 16");
        Assert.Equal(0, count("music2"));
        run("wait 1");
        Assert.Equal(1, count("play music2 on Main Camera"));
        run("wait 4.8");
        Assert.Equal("ending", Application.loadedLevelName);
        run("wait 0.3");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void joystickWalksAndDoubleTouchRuns()
    {
        // A 300-pixel drag held for 1 s moves the character between 2.0 and 2.3 units along z.
        play("Play!", "wait 0.1", "down 0 200 300", "move 0 200 600", "wait 1");
        Assert.InRange(place("Main_Character").position.z, 2.0f, 2.3f);
        Assert.True(count("play walkAudioClip on Main_Character") > 0);
        run("up 0");
        Assert.Equal(1, count("stop walkAudioClip on Main_Character"));
        // A second press with a shorter 100-pixel drag switches to the run clip and raises the
        // hand to 0.2.
        run("down 0 200 300", "move 0 200 400", "wait 0.5");
        Assert.Equal(1, count("play runAudioClip on Main_Character"));
        Assert.Equal(0.2f, place("hand").localPosition.y);
        run("up 0");
        Assert.Equal(1, count("stop runAudioClip on Main_Character"));
    }

    [Fact]
    public void dragTurnsCameraAndWalkingFollows()
    {
        // Touch 1 moves 225 pixels right and 50 pixels up, giving 45 degrees of yaw and 10 of
        // pitch, which is 0.2 degrees per pixel.
        play("Play!", "wait 0.1", "down 1 700 650", "move 1 925 600", "up 1");
        Assert.InRange(place("Main Camera").eulerAngles.y, 44.9f, 45.1f);
        Assert.InRange(place("Main Camera").eulerAngles.x, 9.9f, 10.1f);
        run("down 0 200 300", "move 0 200 400", "wait 1");
        Vector3 position = place("Main_Character").position;
        // Walking along the turned camera puts the character near x = z = 1.5, about 2.1 units
        // along the 45-degree diagonal.
        Assert.InRange(position.x, 1.4f, 1.6f);
        Assert.InRange(position.z, 1.4f, 1.6f);
    }

    [Fact]
    public void doorsSwingAndStartTheKillerOrStayLocked()
    {
        play("Play!", "wait 0.1", "tap StartRoomDoor", "wait 0.6");
        Assert.Equal(1, count("play openSound on StartRoomDoor"));
        Assert.InRange(place("StartRoomDoor").eulerAngles.y, 79.9f, 80.1f);
        // The killer starts at z = -10, as killerStandsStillBeforeTheChase checks, so moving past
        // it shows the chase began.
        Assert.True(place("killer_ghost_colider").position.z > -10);
        run("tap StartRoomDoor", "wait 0.6");
        Assert.Equal(1, count("play closeSound on StartRoomDoor"));
        Assert.Equal(0, place("StartRoomDoor").eulerAngles.y);
        run("tap EndingRoomDoor", "tap LastDoor");
        Assert.Equal(1, count("oneshot lockedSound on EndingRoomDoor"));
        Assert.Equal(1, count("oneshot lockedSound on LastDoor"));
        run("tap Clue1", "tap LastDoor");
        Assert.Equal(1, count("play openSound on LastDoor"));
    }

    [Fact]
    public void matchBurnsOutAndRelights()
    {
        play("Play!", "wait 10.1");
        // The brightness should be near 80 after 10.1 s.
        Assert.InRange(find<MatchController>("ControlObject").getCurrentMatchBrightness(), 79, 81);
        run("wait 39");
        GUIText number = find<GUIText>("matchNumber");
        Light torch = find<Light>("Torch");
        // After 49.1 s one match is spent and burned out; the torch relights within the following
        // 2.1 s.
        Assert.Equal("9", number.text);
        Assert.Equal(0, torch.intensity);
        Assert.False(find<Renderer>("torche").enabled);
        run("wait 2.1");
        Assert.InRange(torch.intensity, 2.9f, 3.01f);
        Assert.True(find<Renderer>("torche").enabled);
        GUITexture button = find<GUITexture>("useMatch");
        run("down 2 60 660");
        Assert.Equal("8", number.text);
        Assert.Equal(0, torch.intensity);
        // The green value is 0.1 while touch 2 is held on the button and 0.4 after release.
        Assert.Equal(0.1f, button.color.g);
        run("up 2");
        Assert.Equal(0.4f, button.color.g);
        run("tap MatchObject");
        // Picking up MatchObject raises the count from 8 to 13.
        Assert.Equal("13", number.text);
    }

    [Fact]
    public void cluesAreTakenShownAndOpenTheEndingRoom()
    {
        play("Play!", "wait 0.1");
        ClueController clues = find<ClueController>("ControlObject");
        // Clues 0, 2 and 3 must each sit, within 0.001, on one of their own candidate spots.
        foreach ((int id, GameObject[] spots) in new[] { (0, clues.clueTransform0), (2, clues.clueTransform2), (3, clues.clueTransform3) })
            Assert.Contains(spots, spot => (spot.transform.position - place("Clue" + id).position).magnitude < 0.001f);
        run("tap Clue0");
        Assert.Equal(1f, find<GUITexture>("clueBase0").color.r);
        // The tap at 900 47 opens clue slot content, and 640 650 closes it.
        run("tap 900 47");
        Assert.True(shown("texture clueContent"));
        run("tap 640 650");
        Assert.False(shown("texture clueContent"));
        run("tap Clue1", "tap Clue2", "tap Clue3", "tap EndingRoomDoor");
        Assert.Equal(1, count("play openSound on EndingRoomDoor"));
    }

    [Fact]
    public void killerCatchesThePlayerAndTheTouchAfterLoadsMenu()
    {
        play("Play!", "wait 0.1", "tap StartRoomDoor", "wait 5");
        Assert.Equal(0, count("gameoverSound"));
        // Game over comes between 5.1 and 7.1 s after the door opens.
        run("wait 2");
        Assert.Equal(1, count("play gameoverSound on Main Camera"));
        Assert.True(AudioListener.pause);
        Assert.True(shown("texture gameoverPopup"));
        run("tap 640 360");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void horrorEventsFire()
    {
        play("Play!", "wait 0.1", "tap Clue1", "wait 1");
        Assert.All(Enumerable.Range(1, 4), i => Assert.True(find<Renderer>("ghostPart" + i).enabled));
        Assert.Equal(1, count("oneshot startleSound on Clue1"));
        Assert.Equal(1, count("oneshot bumpSound on headGhost"));
        run("down 0 200 300", WALK_BACK, "wait 1", "up 0");
        Assert.Equal(1, count("play bangSound on door_bang"));
        run("wait 150");
        // The piano may play once or twice within 150 s.
        Assert.InRange(count("play clip on PianoDriver"), 1, 2);
        play("Play!", "wait 0.1", "down 0 200 300", WALK_LEFT, "wait 1");
        // This count includes the first scene's output, so bucketSound must not have sounded
        // there.
        Assert.Equal(1, count("oneshot bucketSound on BucketGhost"));
        Assert.True(find<Rigidbody>("BucketGhost").velocity.x < -10);
    }

    [Fact]
    public void soundObjectPlaysAndStops()
    {
        play("Play!", "wait 0.1", "tap SoundObject");
        Assert.Equal(1, count("play sound on SoundObject"));
        run("tap SoundObject");
        Assert.Equal(1, count("stop sound on SoundObject"));
    }

    [Fact]
    public void playBackKeyHoldsTheGameUntilResume()
    {
        play("Play!", "wait 0.1", "key Escape", "tap SoundObject");
        Assert.True(shown("button resumeImage"));
        // While paused, the tap prints no line for SoundObject at all.
        Assert.Equal(0, count("sound on SoundObject"));
        run("tap 640 485", "tap SoundObject");
        Assert.Equal(1, count("play sound on SoundObject"));
        run("key Escape", "tap 640 235");
        Assert.Equal(1, count("quit"));
    }

    [Fact]
    public void endingColliderLoadsEnding()
    {
        play("Play!", "wait 0.1", "down 0 200 300", WALK_RIGHT, "wait 1");
        Assert.Equal("ending", Application.loadedLevelName);
    }

    [Fact]
    public void framesPerSecondLabelStaysAfterLoad()
    {
        play("Play!", "wait 1.2");
        // GUI.Label draws "label <text> at ...", so the second word is the label's first word,
        // here a frame rate between 49 and 52.
        Assert.InRange(int.Parse(Engine.screen.Single(line => line.StartsWith("label")).Split(' ')[1]), 49, 52);
        run("down 0 200 300", WALK_RIGHT, "wait 1");
        Assert.Equal("ending", Application.loadedLevelName);
        // This matches any label whose text starts with 5.
        Assert.True(shown("label 5"));
    }

    [Fact]
    public void lockedDoorsStayLockedUntilTheirClues()
    {
        // Clue1 is left untaken, and both doors stay shut.
        play("Play!", "wait 0.1", "tap Clue0", "tap Clue2", "tap Clue3", "tap EndingRoomDoor", "tap LastDoor", "wait 0.6");
        Assert.Equal(0, count("openSound"));
        Assert.Equal(0, place("EndingRoomDoor").eulerAngles.y);
        Assert.Equal(0, place("LastDoor").eulerAngles.y);
    }

    [Fact]
    public void slotOfClueNotTakenOpensNothing()
    {
        // A slot with no clue plays nothing, and the tap still reaches SoundObject.
        play("Play!", "wait 0.1", "tap 900 47", "tap SoundObject");
        Assert.Equal(0, count("showClueSound"));
        Assert.False(shown("texture clueContent"));
        Assert.Equal(1, count("play sound on SoundObject"));
    }

    [Fact]
    public void withNoMatchLeftNothingRelightsAndTheKillerHurriesInTheDark()
    {
        play("Play!", "wait 0.1");
        for (int i = 0; i < 11; i++)
            run("tap 60 660", "wait 2.1");
        // Eleven taps but only ten sounds: the last tap, with no match left, is silent.
        Assert.Equal(10, count("oneshot useMatchSound"));
        Assert.Equal("0", find<GUIText>("matchNumber").text);
        run("wait 52");
        Assert.Equal(0, find<Light>("Torch").intensity);
        Assert.Equal(10, count("oneshot useMatchSound"));
        run("tap StartRoomDoor", "wait 2.1");
        Assert.Equal(1, count("play gameoverSound"));
    }

    [Fact]
    public void killerStandsStillBeforeTheChase()
    {
        play("Play!", "wait 10");
        Assert.Equal(-10, place("killer_ghost_colider").position.z);
        Assert.Equal(0, count("gameoverSound"));
    }

    [Fact]
    public void doorBangAndGameOverHappenOnce()
    {
        // The character walks back twice, yet the bang must sound only once.
        play("Play!", "wait 0.1", "down 0 200 300", WALK_BACK, "wait 1", "move 0 200 400", "wait 1", WALK_BACK, "wait 1",
            "move 0 200 400", "wait 1", "up 0");
        Assert.Equal(1, count("play bangSound on door_bang"));
        run("tap StartRoomDoor", "wait 8");
        Assert.Equal(1, count("play gameoverSound"));
    }
}
