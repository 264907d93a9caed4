// The example plays Unity's part on the stand-in: it builds the scenes "Start" and "Level" in code,
// as a scene would set them up, runs the frames and takes typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Names of the panels that Status lists; GameObject.Find sees only active objects, so only
    /// panels that are currently shown are reported.
    /// </summary>
    static readonly string[] Panels = { "GameOver", "Succeed", "GoodEndingPanel" };

    public static void Main()
    {
        // The builders must be registered before Host.Load, which looks the scene name up in its
        // dictionary and fails for a name with no builder.
        Register();
        Host.Load("Start");
        Console.WriteLine(Status());
        string line;
        // The loop ends on the word quit, at the end of input (ReadLine gives null), or once a
        // script has called Application.Quit, which sets hasQuit.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Command(line));
        }
    }

    public static void Register()
    {
        Host.Register("Start", BuildStart);
        Host.Register("Level", BuildLevel);
    }

    /// <summary>
    /// Runs one typed command and gives the status line, or says what is wrong with it.
    /// </summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        // For key, the second word is the key name, so numbers start at the third word. A word
        // that is not a number becomes NaN, which fails every range check below.
        float[] numbers = words.Skip(verb == "key" ? 2 : 1).Select(w => float.TryParse(w, out float f) ? f : float.NaN).ToArray();
        int count = numbers.Length;
        // The frame count is the last number, but only if it is a non-negative whole number,
        // otherwise -1. For "wait 30" it is 30. For "wait 2.5" it is -1, because 2.5 % 1 is 0.5,
        // so the command is not understood. NaN % 1 is NaN, which also gives -1.
        int frames = count > 0 && numbers[count - 1] >= 0 && numbers[count - 1] % 1 == 0 ? (int)numbers[count - 1] : -1;
        if (verb == "click" && words.Length == 2)
        {
            // Find skips inactive objects, so a button inside a hidden panel, such as BtnRestart
            // before GameOver is shown, cannot be clicked.
            Button button = GameObject.Find(words[1])?.GetComponent<Button>();
            if (!button)
            {
                return $"no button '{words[1]}' here";
            }
            button.onClick.Invoke();
            // One frame runs after the click. A change the listener asks for, such as a scene load
            // that SceneManager queues for the end of the frame, then shows in the status.
            Host.Frame();
        }
        else if (verb == "stick" && count == 3 && frames >= 0 && Math.Abs(numbers[0]) <= 1 && Math.Abs(numbers[1]) <= 1)
        {
            Joystick joystick = GameObject.Find("Variable Joystick")?.GetComponent<Joystick>();
            if (!joystick)
            {
                return "no joystick here";
            }
            RectTransform background = (RectTransform)joystick.transform.GetChild(0);
            // X and Y in -1..1 are scaled by half the background size. With the 100-wide
            // background built in BuildLevel, "stick 1 0 N" presses 50 units right of its centre,
            // which Joystick.OnDrag turns back into input (1, 0).
            Vector2 point = (Vector2)background.position + new Vector2(numbers[0], numbers[1]) * background.sizeDelta / 2;
            joystick.OnPointerDown(new PointerEventData { position = point });
            Host.Run(frames);
            // The frames may have loaded another scene, which discards every object. The release
            // is only sent while the joystick still exists.
            if (joystick)
            {
                joystick.OnPointerUp(new PointerEventData { position = point });
            }
        }
        else if (verb == "key" && count == 1 && frames >= 0 && Enum.TryParse(words[1], out KeyCode key))
        {
            // The key stays held for the given number of frames. Input.GetButtonDown sees the
            // press only in the first of them, because EndFrame copies the held keys. With 0
            // frames the key is pressed and released without any frame seeing it.
            Input.SetKey(key, true);
            Host.Run(frames);
            Input.SetKey(key, false);
        }
        else if (verb == "touch" && words.Length == 1)
        {
            // Exactly one frame runs with one touch, then the touch count goes back to 0.
            Input.touchCount = 1;
            Host.Frame();
            Input.touchCount = 0;
        }
        else if (verb == "wait" && count == 1 && frames >= 0)
        {
            Host.Run(frames);
        }
        else
        {
            return $"not understood: '{line.Trim()}' (click NAME, stick X Y N, key NAME N, touch, wait N, quit)";
        }
        return Status();
    }

    public static string Status()
    {
        string status = $"t={Time.time:F2} {SceneManager.GetActiveScene().name}";
        GameObject sister = GameObject.Find("Sister");
        // A short status is given after a quit, or when there is no live GameController.Instance
        // or Sister, as in the Start scene. It names the GameOver panel if that is showing.
        if (Application.hasQuit || !GameController.Instance || !sister)
        {
            return status + (Application.hasQuit ? " quit" : GameObject.Find("GameOver") ? " game over, panels: GameOver" : "");
        }
        GameController game = GameController.Instance;
        GirlMove girl = sister.GetComponent<GirlMove>();
        Transform brother = GameObject.Find("Brother").transform;
        // The brother has control when a BrotherMove component is on him, otherwise the sister
        // when her GirlMove.sisterTurn is set, otherwise nobody. BuildLevel gives the brother only
        // BrotherFollowing, so the first case needs a BrotherMove added at run time.
        string control = brother.GetComponent<BrotherMove>() ? $"brother brother={(Vector2)brother.position}" : girl && girl.sisterTurn ? "sister" : "none";
        Dialog dialog = GameObject.Find("Dialog")?.GetComponent<Dialog>();
        string panels = string.Join(",", Panels.Where(p => GameObject.Find(p)));
        return status + $" control={control} sister={(Vector2)sister.transform.position} facing={(sister.GetComponent<CC2D>().m_FacingRight ? "right" : "left")}"
            + $" glow={game.scale:F2} hearts={game.totalHeart} damage={game.totalDamage}"
            + (dialog ? $" dialog=\"{dialog.textLabel.text}\"" : "") + (panels != "" ? " panels: " + panels : "");
    }

    /// <summary>
    /// The parent is set first, because SetParent keeps the world position. Setting localPosition
    /// afterwards then places the object relative to its parent.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent);
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    /// <summary>
    /// offsetY shifts the collider up from the object's centre. Platform and Car use it for a thin
    /// trigger sitting on their top.
    /// </summary>
    public static BoxCollider2D Box(GameObject o, float width, float height, bool trigger = false, float offsetY = 0)
    {
        BoxCollider2D box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        box.offset = new Vector2(0, offsetY);
        return box;
    }

    public static Rigidbody2D Body(GameObject o, RigidbodyType2D type)
    {
        Rigidbody2D body = o.AddComponent<Rigidbody2D>();
        body.bodyType = type;
        return body;
    }

    static Button NewButton(string name, Transform parent, Action onClick = null)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static RectTransform NewRect(string name, Transform parent, float x, float y, float size)
    {
        // Listing RectTransform in the constructor gives the object a RectTransform instead of a
        // plain Transform. The joystick code casts its transforms to RectTransform, so this is
        // needed.
        RectTransform rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rect.SetParent(parent);
        rect.localPosition = new Vector3(x, y);
        rect.sizeDelta = new Vector2(size, size);
        return rect;
    }

    /// <summary>
    /// Sets a private [SerializeField] as Unity's loader does.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // The walk goes up through the base types with DeclaredOnly, so a private field declared
        // in a base class is found. An example is Joystick's handle when the target is a
        // VariableJoystick. A level without the field gives null and is skipped. If no level has
        // the field, nothing is set and no error is raised.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.SetValue(target, value);
        }
    }

    static void BuildStart()
    {
        StartController start = Make("StartController").AddComponent<StartController>();
        Transform canvas = Make("Canvas").transform;
        NewButton("BtnStart", canvas, () => start.StartLevel("Level"));
        NewButton("BtnClose", canvas, start.Close);
    }

    /// <summary>
    /// Host.Open runs this with loading set, so AddComponent does not call Awake yet. Fields wired
    /// after AddComponent are therefore in place before Awake and OnEnable run for the whole scene.
    /// </summary>
    static void BuildLevel()
    {
        GameController game = Make("GameController").AddComponent<GameController>();
        Make("PassSound", game.transform).AddComponent<AudioSource>();
        Make("OverSound", game.transform).AddComponent<AudioSource>();
        Transform canvas = Make("Canvas").transform;
        game.gameOverPanel = Make("GameOver", canvas);
        NewButton("BtnRestart", game.gameOverPanel.transform, () => game.RestartLevel("Level"));
        // Hidden while loading. Find cannot see the panel or its BtnRestart until a script shows
        // it.
        game.gameOverPanel.SetActive(false);
        game.succeedPanel = Make("Succeed", canvas);
        game.succeedPanel.SetActive(false);
        // The MainCamera tag is what Camera.main looks for. Each frame the virtual camera below
        // moves this camera to the sister's x and y.
        GameObject mainCamera = Make("Main Camera", null, 0, 1, "MainCamera");
        mainCamera.AddComponent<Camera>();
        game.pointLight = Make("Point Light 2D", mainCamera.transform).AddComponent<Light2D>().gameObject;

        // The sister, and the brother who follows her.
        game.character = Make("Character");
        // The sister's 2-high box centred at y = 1 spans 0 to 2, so she stands on the ground top
        // at y = 0.
        GameObject sister = game.sisterReal = Make("Sister", game.character.transform, 0, 1, "Player");
        Body(sister, RigidbodyType2D.Dynamic);
        Box(sister, 1, 2);
        sister.AddComponent<SpriteRenderer>();
        sister.AddComponent<Animator>();
        sister.AddComponent<AudioSource>();
        // CC2D.Awake finds GroundCheck with transform.Find, which matches direct children only. It
        // sits 1 below her centre, at world y = 0, the ground top.
        Transform groundCheck = Make("GroundCheck", sister.transform, 0, -1).transform;
        Make("HeadCheck", sister.transform, 0, 1);
        sister.AddComponent<CC2D>();
        GirlMove girl = sister.AddComponent<GirlMove>();
        sister.AddComponent<SwitchBrother>();
        sister.AddComponent<SoundEffect>().sounds = new[] { new AudioClip { name = "hurt" }, new AudioClip { name = "heart" } };
        GameObject brother = game.brother = Make("Brother", game.character.transform, -1.5f, 2.5f);
        Body(brother, RigidbodyType2D.Kinematic);
        brother.AddComponent<SpriteRenderer>();
        game.animBrother = brother.AddComponent<Animator>();
        brother.AddComponent<BrotherFollowing>();
        game.starBro = Make("Star", brother.transform);
        game.starBro.AddComponent<SpriteRenderer>();
        game.starBro.AddComponent<Animator>();
        game.MaskBro = Make("SpriteMaskBro", brother.transform, 0, 0, "Mask");
        game.MaskBro.AddComponent<SpriteMask>();
        CircleCollider2D maskTrigger = game.MaskBro.AddComponent<CircleCollider2D>();
        maskTrigger.isTrigger = true;
        maskTrigger.radius = 0.05f;
        // The virtual camera follows the sister, not the brother.
        Make("CM vcam1").AddComponent<CinemachineVirtualCamera>().Follow = sister.transform;

        // The on-screen controls.
        GameObject stick = new GameObject("Variable Joystick", typeof(RectTransform));
        stick.transform.SetParent(canvas);
        stick.transform.localPosition = new Vector3(150, 150);
        RectTransform background = NewRect("Background", stick.transform, 0, 0, 100);
        // The joystick is added before background and handle are set, which works because its
        // Start, which needs the handle, runs only at the first frame.
        VariableJoystick joystick = stick.AddComponent<VariableJoystick>();
        // Both fields are serialized non-public fields on Joystick, so they are set by reflection
        // through Set.
        Set(joystick, "background", background);
        Set(joystick, "handle", NewRect("Handle", background, 0, 0, 50));
        NewButton("BtnJump", canvas);
        NewButton("BtnSwitch", canvas);

        // The level, in walking order on a flat ground whose top is at y = 0.
        Box(Make("Ground", null, 90, -0.5f, "Ground"), 200, 1);
        GameObject heart = Make("Heart", null, 4, 1, "Heart");
        heart.AddComponent<SpriteRenderer>();
        heart.AddComponent<CircleCollider2D>().isTrigger = true;
        heart.AddComponent<Heart>();

        GameObject dialogObject = Make("Dialog", canvas);
        Make("Bubble", dialogObject.transform);
        Text line = Make("Text", dialogObject.transform).AddComponent<Text>();
        Dialog dialog = dialogObject.AddComponent<Dialog>();
        dialog.textLabel = line;
        dialog.textFlie = new TextAsset("Sister: It is so dark here.\nBrother: Stay close to my light.\nSister: Then let us go on.");
        dialogObject.SetActive(false);
        GameObject dialogArea = Make("DialogArea", null, 9, 1);
        // The trigger is 4 wide, so the dialog starts anywhere between x = 7 and 11.
        Box(dialogArea, 4, 2, true);
        dialogArea.AddComponent<EnterDialog>().enterDialog = dialogObject;

        // The spike is 0.5 high and centred at 0.25, so it spans y = 0 to 0.5 and rests on the
        // ground.
        Box(Make("Spike", null, 17, 0.25f, "Spike"), 1, 0.5f);
        GameObject mouse = Make("Mouse", null, 28, 0.5f, "Enemy");
        Body(mouse, RigidbodyType2D.Kinematic);
        Box(mouse, 1, 1);
        mouse.AddComponent<SpriteRenderer>();
        mouse.AddComponent<Mouse>();

        GameObject mushroomObject = Make("Mushroom", null, 34, 0.5f);
        Box(mushroomObject, 1, 1);
        mushroomObject.AddComponent<Animator>();
        Mushroom mushroom = mushroomObject.AddComponent<Mushroom>();
        mushroom.headPoint = Make("HeadPoint", mushroomObject.transform, 0, 0.4f).transform;
        // The mushroom is given the sister's GroundCheck transform, which sits at her feet.
        mushroom.GirlY = groundCheck;
        mushroom.anim2 = Make("Cap", mushroomObject.transform).AddComponent<Animator>();

        GameObject platform = Make("Platform", null, 42, 1.25f, "Platform");
        // The solid part is 0.5 high and centred at y = 1.25, so it spans y = 1.0 to 1.5.
        Box(platform, 3, 0.5f);
        // The trigger is offset 0.5 up, so it spans y = 1.5 to 2.0, just above the platform's top.
        Box(platform, 3, 0.5f, true, 0.5f);
        platform.AddComponent<Platfrom>();

        // A traffic light with a car that runs between two CarSwitch markers.
        Traffic light = Make("TrafficLight", null, 54, 3).AddComponent<Traffic>();
        light.red = Make("Red", light.transform);
        light.green = Make("Green", light.transform);
        Box(Make("CarSwitchLeft", null, 49, 0.5f, "CarSwitch"), 1, 1, true);
        Box(Make("CarSwitchRight", null, 64, 0.5f, "CarSwitch"), 1, 1, true);
        GameObject car = Make("Car", null, 56, 0.75f, "Car");
        Make("Top", car.transform, 0, 0.65f);
        Body(car, RigidbodyType2D.Kinematic);
        // The body is 1.5 high and centred at y = 0.75, so it spans y = 0 to 1.5 on the ground.
        Box(car, 3, 1.5f);
        // Offset 0.95 puts this 0.4-high trigger at y = 1.5 to 1.9, on the car's roof.
        Box(car, 3, 0.4f, true, 0.95f);
        car.AddComponent<CarMove>().trafficLight = light.gameObject;

        // The good ending area with its panel, then the Succeed area.
        GameObject goodPanel = Make("GoodEndingPanel", canvas);
        // GoodEndingLaunch sits disabled on the canvas. The sister's GirlMove holds the reference
        // to it.
        GoodEndingLaunch good = girl.goodEndingLaunch = canvas.gameObject.AddComponent<GoodEndingLaunch>();
        good.goodEndingPanel = goodPanel;
        good.enabled = false;
        // The order of the names fixes the order of the tuple below: background, image, then
        // words. All three layers start fully transparent.
        CanvasGroup[] layers = new[] { "Background", "Image", "Words" }.Select(n => Make(n, goodPanel.transform).AddComponent<CanvasGroup>()).ToArray();
        foreach (CanvasGroup layer in layers)
        {
            layer.alpha = 0;
        }
        (good.backCanvasGroup, good.imgCanvasGroup, good.txtCanvasGroup) = (layers[0], layers[1], layers[2]);
        goodPanel.SetActive(false);
        Box(Make("GoodEndingArea", null, 70, 1), 2, 2, true);
        // Only this area carries the Succeed tag; GoodEndingArea is left Untagged.
        Box(Make("SucceedArea", null, 76, 1, "Succeed"), 2, 2, true);
    }
}
