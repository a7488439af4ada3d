// The example host: it does Unity's part for the game. It builds each scene in code (the objects that the
// scripts find by name, with placeholder clips and textures named after their field) and runs the stand-in
// engine's frames from commands typed one a line; see README.md.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    private const int TAP_FINGER = 9;
    private const float TOUCHABLE_RADIUS = 0.2f;

    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        start(args.Length > 0 ? args[0] : "menu");
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            try
            {
                run(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                say("cannot read: " + line);
            }
        }
    }

    public static void start(string scene) => Engine.start(build, scene);

    /// <summary>Runs one command; those that touch, press or wait run whole frames.</summary>
    public static void run(string line)
    {
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "wait":
                frames((int)MathF.Round(number(words[1]) / Engine.FRAME_TIME));
                break;
            case "tap":
                Vector2? point = words.Length == 3 ? at(words, 1) : screenPoint(rest);
                if (point == null)
                    return;
                Engine.touch(TAP_FINGER, TouchPhase.Began, point);
                frames(1);
                Engine.touch(TAP_FINGER, TouchPhase.Ended);
                frames(1);
                break;
            case "down":
                Engine.touch(int.Parse(words[1]), TouchPhase.Began, at(words, 2));
                frames(1);
                break;
            case "move":
                Engine.touch(int.Parse(words[1]), TouchPhase.Moved, at(words, 2));
                frames(1);
                break;
            case "up":
                Engine.touch(int.Parse(words[1]), TouchPhase.Ended);
                frames(1);
                break;
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(words[1]);
                Engine.keys.Add(key);
                frames(1);
                Engine.keys.Remove(key);
                break;
            case "axis":
                Engine.axes[string.Join(" ", words[1..^1])] = number(words[^1]);
                break;
            case "show":
                show(rest);
                break;
            case "screen":
                foreach (string shown in Engine.screen)
                    say("  " + shown);
                break;
            default:
                say("unknown command: " + words[0]);
                break;
        }
    }

    private static void frames(int count)
    {
        for (int i = 0; i < count && !Engine.quitting; i++)
            Engine.frame();
    }

    private static float number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    private static Vector2 at(string[] words, int first) => new Vector2(number(words[first]), number(words[first + 1]));

    private static Vector2? screenPoint(string name)
    {
        GameObject target = GameObject.Find(name);
        if (!target)
        {
            say("no object " + name);
            return null;
        }
        Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
        return new Vector2(point.x, point.y);
    }

    private static void say(string line) => Engine.output.WriteLine(line);

    /// <summary>The object's position and rotation, then each component with its public fields.</summary>
    private static void show(string name)
    {
        GameObject shown = GameObject.Find(name);
        if (!shown)
        {
            say("no object " + name);
            return;
        }
        say(name + " position " + shown.transform.position + " rotation " + shown.transform.eulerAngles);
        foreach (Component component in shown.GetComponents<Component>().Where(c => !(c is Transform)))
            say("  " + component.GetType().Name + string.Concat(component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Select(field => " " + field.Name + "=" + text(field.GetValue(component)))));
    }

    private static string text(object value) =>
        value is UnityEngine.Object named ? (named ? named.name : "none")
        : value is Array list ? "[" + string.Join(", ", list.Cast<object>().Select(text)) + "]"
        : value == null ? "none" : value.ToString();

    private static void build(string scene)
    {
        switch (scene)
        {
            case "menu":
                buildMenu();
                break;
            case "Credit":
                GameObject creditCamera = mainCamera(null, 0, 0, 0);
                add<ShowCredit>(creditCamera);
                add<credit>(creditCamera);
                break;
            case "ending":
                GameObject endingCamera = mainCamera(null, 0, 0, 0);
                endingCamera.GetComponent<Camera>().fieldOfView = 20;
                add<AudioSource>(endingCamera);
                add<ending_camera>(endingCamera).blinkImage = overlay("blink");
                break;
            case "Play!":
                buildPlay();
                break;
            default:
                say("no scene " + scene);
                break;
        }
    }

    private static void buildMenu()
    {
        GameObject camera = mainCamera(null, 0, 0, -10);
        add<MouseOrbitZoom>(camera).target = make("menuTarget", 0, 0, 0).transform;
        add<menu_cube>(camera);
        add<CameraGUI>(camera);
        add<Collider>(make("play_cube", -1.5f, 0, 0));
        add<Collider>(make("credit_cube", 0, 0, 0));
        add<Collider>(make("exit_cube", 1.5f, 0, 0));
        add<Loading_Screen>(overlay("loadingScreen").gameObject);
    }

    /// <summary>
    /// The player stands at the origin facing +z, the camera 1 above him. The touchable things stand
    /// about 2 ahead and to the right, in reach and on the right half of the screen; the triggers and
    /// the bucket are a short walk back, right and left; the killer waits 10 behind.
    /// </summary>
    private static void buildPlay()
    {
        GameObject player = make("Main_Character", 0, 0, 0);
        add<Rigidbody>(player);
        add<CapsuleCollider>(player);
        add<AudioSource>(player);
        add<RigidbodyFPSController>(player);
        GameObject camera = mainCamera(player.transform, 0, 1, 0);
        add<AudioSource>(camera);
        add<TouchManager>(camera);
        add<GameoverHandler>(camera);
        add<QuitHandler>(camera);
        // Its own root object: DontDestroyOnLoad keeps the whole object, and the camera's touch and game
        // over scripts must not live on into the next scene.
        add<FPSDisplayScript>(make("FPSDisplay", 0, 0, 0));
        make("hand", 0.3f, 0, 0.5f, camera.transform);

        GameObject control = make("ControlObject", 0, 0, 0);
        add<AudioSource>(control);
        ClueController clues = add<ClueController>(control);
        clues.clueTransform0 = spots("clue0Spot", 1.0f, 0.8f);
        clues.clueTransform2 = spots("clue2Spot", 1.6f, 0.8f);
        clues.clueTransform3 = spots("clue3Spot", 1.0f, 0.4f);
        add<MatchController>(control);
        foreach (string name in new[] { "clueBarPad", "clueBase0", "clueBase1", "clueBase2", "clueBase3", "useMatch" })
            add<GUITexture>(make(name, 0, 0, 0));
        add<GUIText>(make("matchNumber", 0, 0, 0));
        GameObject torch = make("Torch", 0.3f, 1, 0.5f);
        add<Light>(torch);
        add<Torchelight>(torch);
        add<Renderer>(make("torche", 0.3f, 1, 0.5f));

        for (int i = 0; i < 4; i++)
        {
            ClueObject clue = i == 1 ? touchable<HeadGhostedClue>("Clue1", 1.0f, 1.2f) : touchable<ClueObject>("Clue" + i, 0.4f, 0.4f);
            clue.clueID = i;
            clue.clueObject = make("clue" + i + "Model", 0, 0, 0, clue.transform);
        }
        HeadGhostedClue ghosted = GameObject.Find("Clue1").GetComponent<HeadGhostedClue>();
        GameObject[] parts = Enumerable.Range(1, 4).Select(i => make("ghostPart" + i, -2, 1, 3)).ToArray();
        foreach (GameObject part in parts)
            add<Renderer>(part);
        ghosted.renderObject1 = parts[0];
        ghosted.renderObject2 = parts[1];
        ghosted.renderObject3 = parts[2];
        ghosted.renderObject4 = parts[3];
        ghosted.headGhostObject = make("headGhost", -2.5f, 2.6f, 2.5f);
        add<Rigidbody>(ghosted.headGhostObject).useGravity = false;
        add<Collider>(ghosted.headGhostObject);
        add<AudioSource>(ghosted.headGhostObject);
        add<HeadGhost>(ghosted.headGhostObject);
        add<Collider>(make("headStand", -2.5f, 0.5f, 2.5f));

        door<StartRoomDoor>("StartRoomDoor", 0.4f, 1.6f);
        door<DoorObject>("door_bang", 1.0f, 1.6f);
        door<LastDoorObject>("LastDoor", 1.6f, 1.6f);
        door<EndingRoomDoor>("EndingRoomDoor", 0.4f, 1.2f);
        MatchObject match = touchable<MatchObject>("MatchObject", 0.4f, 0.8f);
        match.matchNumber = 5;
        match.matchObject = make("matchModel", 0, 0, 0, match.transform);
        touchable<SoundObject>("SoundObject", 1.6f, 1.2f);

        trigger<DoorBangGhost>("doorBangGhost", 0, -2.5f);
        trigger<EndingHandler>("Ending_Colider", 2.5f, 0);
        GameObject killer = trigger<KillerController>("killer_ghost_colider", 0, -10).gameObject;
        add<NavMeshAgent>(killer);
        add<AudioSource>(killer);
        GameObject bucket = make("BucketGhost", -2.5f, 0, 0);
        add<Rigidbody>(bucket);
        add<Collider>(bucket);
        add<AudioSource>(bucket);
        add<BucketGhost>(bucket);
        GameObject piano = make("PianoDriver", -3, 1, 3);
        add<AudioSource>(piano);
        add<PianoDriver>(piano);
        add<Loading_Screen>(overlay("loadingScreen").gameObject);
    }

    private static GameObject make(string name, float x, float y, float z, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    /// <summary>Adds the component, with a placeholder for each clip and texture field, named after the field.</summary>
    private static T add<T>(GameObject target) where T : Component, new()
    {
        T component = target.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(component, new AudioClip { name = field.Name });
            else if (typeof(Texture).IsAssignableFrom(field.FieldType))
                field.SetValue(component, new Texture2D { name = field.Name });
        }
        return component;
    }

    private static GameObject mainCamera(Transform parent, float x, float y, float z)
    {
        GameObject camera = make("Main Camera", x, y, z, parent);
        add<Camera>(camera);
        return camera;
    }

    /// <summary>A whole-screen picture, hidden until its script shows it.</summary>
    private static GUITexture overlay(string name)
    {
        GUITexture picture = add<GUITexture>(make(name, 0, 0, 0));
        picture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        picture.enabled = false;
        return picture;
    }

    /// <summary>Three spots one behind the other, 2 ahead of the player.</summary>
    private static GameObject[] spots(string name, float x, float y) =>
        Enumerable.Range(0, 3).Select(i => make(name + i, x, y, 1.8f + i * 0.1f)).ToArray();

    private static T touchable<T>(string name, float x, float y) where T : Component, new()
    {
        GameObject made = make(name, x, y, 2.0f);
        add<Collider>(made).radius = TOUCHABLE_RADIUS;
        add<AudioSource>(made);
        return add<T>(made);
    }

    private static void door<T>(string name, float x, float y) where T : DoorObject, new()
    {
        T door = touchable<T>(name, x, y);
        door.AXIS_OBJECT = door.gameObject;
    }

    private static T trigger<T>(string name, float x, float z) where T : Component, new()
    {
        GameObject made = make(name, x, 0, z);
        add<Collider>(made).isTrigger = true;
        return add<T>(made);
    }
}
