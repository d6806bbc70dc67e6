// The start: does the engine's part. It builds in code what the menu's and level1's scenes hold,
// wires their fields as the scenes would, and runs frames on the engine stand-in.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

static class Program
{
    /// <summary>
    /// BuildLevel1 fills these fields, and Main hands that method to StandIn as buildLevel. Until
    /// it runs they are null, so Main and Play may only read them after the Play click has loaded
    /// level1.
    /// </summary>
    static Player player;
    static Police officer;
    static TimerClass countdown;
    static Rotation joystick;
    static MainCamera mainCamera;
    static Level2 level;

    static void Main()
    {
        StandIn.Reset();
        // The menu is level 0 and level1 is level 1, in this order.
        StandIn.levels.AddRange(new[] { "menu", "level1" });
        StandIn.buildLevel = BuildLevel1;
        // The menu object is created before the first Step so that its script is in place when the
        // first frame draws.
        new GameObject("Menu").AddComponent<EndlessRunnerMenu>();
        StandIn.Step();
        Console.WriteLine("menu draws: " + string.Join(" | ", StandIn.drawn));
        Console.WriteLine("click Play");
        StandIn.Click("Play");
        StandIn.Step();
        Console.WriteLine("loaded " + Application.loadedLevelName);

        int second = 0;
        // The loop stops after 60 seconds on the clock, when anything sets timeScale to 0, or once
        // the MissionComplete panel is on. The loop reads level, so if the click did not load
        // level1, level is still null and this line throws.
        while (StandIn.clock < 60 && Time.timeScale > 0 && !level.MissionComplete.activeSelf)
        {
            // Input for a moment is given before that frame's Step, so the frame that follows acts
            // on it.
            Play(StandIn.clock);
            StandIn.Step();
            // This prints at most one line per frame, when the clock has passed the next whole
            // second; if a frame skips past two seconds, the count catches up one per frame.
            if (StandIn.clock >= second + 1)
            {
                second++;
                // The officer's bool conversion is false once it has been destroyed, so the line
                // shows "gone" instead of touching a dead object.
                Console.WriteLine("{0,2}s  health {1,-5} officer {2,-10} timer {3}", second, player.HealthPercentTxt.text,
                    officer ? officer.enemyState.ToString() : "gone", countdown.GetComponent<Text>().text);
            }
        }
        // If MissionComplete is on, the mission counts as complete even when the player also died.
        if (level.MissionComplete.activeSelf) Console.WriteLine("mission complete");
        else if (player.playerDie) Console.WriteLine("mission failed");
        else if (Time.timeScale == 0) Console.WriteLine("time is up");
    }

    /// <summary>What the player does: walks toward the officer, goes first person and shoots.</summary>
    static void Play(float time)
    {
        // The drag ends 40 units straight above the joystick's start position, which is twice its
        // MovementRange of 20.
        if (Near(time, 1)) { Console.WriteLine("drag the joystick up"); Drag(0, 40); }
        if (Near(time, 2.5f)) { Console.WriteLine("release the joystick"); joystick.OnPointerUp(new PointerEventData()); }
        if (Near(time, 4))
        {
            Console.WriteLine("first person, hold the trigger");
            // The camera switches to first person before the player does, and only then is the
            // trigger pressed.
            mainCamera.SwitchToFirstPerson();
            player.SwitchToFirstPerson();
            player.GetComponent<FpsWeapons>().ShootPointerDown();
        }
    }

    /// <summary>
    /// The window is one frame long, so an action fires on one frame only. For example, with a
    /// frame time of 0.1 and the clock at 0.95, 1.05 and 1.15, only 1.05 matches the action at 1.
    /// </summary>
    static bool Near(float time, float at) { return time >= at && time < at + StandIn.frameTime; }

    static void Drag(float x, float y)
    {
        // The drag is given as an offset from the joystick's recorded start position, not as a
        // screen position.
        Vector3 start = joystick.m_StartPos;
        joystick.OnDrag(new PointerEventData { position = new Vector2(start.x + x, start.y + y) });
    }

    static GameObject Blank(string name, Transform parent = null)
    {
        // Creating the object enters it in StandIn.scene.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// If the object is active, a script's Awake and OnEnable run inside AddComponent. Any field
    /// set after Make is therefore still unset when those run.
    /// </summary>
    static T Make<T>(string name, Transform parent = null) where T : Component { return Blank(name, parent).AddComponent<T>(); }

    static string[] Names(string prefix, int count)
    {
        // For example, Names("PoliceHash", 3) gives PoliceHash0, PoliceHash1 and PoliceHash2.
        string[] names = new string[count];
        for (int i = 0; i < count; i++) names[i] = prefix + i;
        return names;
    }

    static void BuildLevel1(string name)
    {
        GameObject ui = Blank("UI");
        // The objectives come first, because the player and the officer both take level.transform
        // as a reference.
        level = Make<Level2>("LevelObjectives");
        level.MissionComplete = Blank("MissionComplete", ui.transform);
        // MissionComplete starts hidden. Main's loop ends when it becomes active.
        level.MissionComplete.SetActive(false);
        // MissionFaild carries an Animator because Level2.Missionfailed calls SetTrigger on it.
        level.MissionFaild = Make<Animator>("MissionFaild", ui.transform).transform;

        player = Make<Player>("Ganstar");
        player.tag = "Ganstar";
        player.gameObject.AddComponent<Animator>();
        player.gameObject.AddComponent<Rigidbody>();
        player.gameObject.AddComponent<SphereCollider>().radius = 1.2f;
        HashID hash = player.gameObject.AddComponent<HashID>();
        // HashId gets one slot for each of the six names.
        hash.HashStrings = new[] { "Speed", "Direction", "Weapon", "Fps", "Die", "Jump" };
        hash.HashId = new int[6];
        player.gameObject.AddComponent<MSPFpsme>();
        FpsWeapons weapons = player.gameObject.AddComponent<FpsWeapons>();
        // The only weapon. Its HashStrings hold fire at index 0 and reload at index 1, and HashId
        // matches them in length.
        weapons.WeaponList = new[] { new Weapons {
            HashStrings = new[] { "Fire", "Reload" }, HashId = new int[2], bulletperClip = 30,
            Weapon = Make<Animator>("Gun", player.transform).gameObject, Muzzle = Blank("Muzzle", player.transform),
            shootSound = new AudioClip(), ReloadSound = new AudioClip(), ReloadTime = 2 } };
        weapons.crosshair.txt = Make<Text>("CrosshairText", ui.transform);
        weapons.audioSource = Make<AudioSource>("PlayerAudio", player.transform).transform;
        weapons.txtBullet = Make<Text>("Bullets", ui.transform);
        weapons.aim = Make<Button>("Aim", ui.transform);
        weapons.delayTime = 0.3f;
        weapons.boolDelay = true;
        weapons.fpsFireState = FpsWeapons.FpsFireState.EMPTY;
        player.Health = 100;
        player.HealthPercentTxt = Make<Text>("Health", ui.transform);
        player.HealthPercentTxt.text = "100%";
        // The array holds nine health images, each one set on the next line.
        player.HealthImage = new Image[9];
        for (int i = 0; i < 9; i++) player.HealthImage[i] = Make<Image>("HealthImage" + i, ui.transform);
        player.BlinkingBar = Make<Image>("BlinkingBar", ui.transform);
        player.BlinkingBar.gameObject.AddComponent<Animator>();
        player.SpeedDevision = 20;
        player.fpsPlayerSpeed = 20;
        player.directionSpeed = 90;
        player.IncreamentYValue = 90;
        player.currentLevel = level.transform;
        player.UI = ui;
        player.SwitchCam = true;
        player.jumpForce = 5;

        joystick = Make<Rotation>("JoyStick", ui.transform);
        joystick.transform.position = new Vector3(150, 150, 0);
        joystick.MovementRange = 20;
        joystick.player = player.transform;

        mainCamera = Make<MainCamera>("Main Camera", player.transform);
        mainCamera.tag = "MainCamera";
        mainCamera.gameObject.AddComponent<Camera>();
        // A chained assignment: BackPos and the camera's starting local position are both (0, 2,
        // -4), the camera being a child of the player.
        mainCamera.transform.localPosition = mainCamera.BackPos = new Vector3(0, 2, -4);
        mainCamera.SwitchPos = new Vector3(0, 0.5f, 0.2f);
        mainCamera.speed = 20;
        mainCamera.player = player.transform;
        mainCamera.isActionRound = true;
        mainCamera.touchCameraControlForTPC.camera = mainCamera.transform;
        // The third-person controller is the joystick's own object.
        mainCamera.ThirdPersonController = joystick.gameObject;
        mainCamera.FirstPersonController = Blank("FirstPersonController", ui.transform);
        mainCamera.ThirdPersonBody = Blank("Body", player.transform);
        mainCamera.FpsHands = Blank("Hands", player.transform);
        mainCamera.ThirdPersonGun = Blank("ThirdPersonGun", player.transform);
        mainCamera.FpsPanel = Blank("FpsPanel", ui.transform);
        mainCamera.JoyStick = Blank("JoyStickPanel", ui.transform);
        mainCamera.FpsJoyStick = Blank("FpsJoyStick", ui.transform);
        mainCamera.ThirdPersonPanel = Blank("ThirdPersonPanel", ui.transform);
        mainCamera.Jump = Blank("JumpButton", ui.transform);

        officer = Make<Police>("Police");
        officer.tag = "Enemy";
        // The officer is placed 20 units along z.
        officer.transform.position = new Vector3(0, 0, 20);
        officer.gameObject.AddComponent<NavMeshAgent>();
        officer.gameObject.AddComponent<Animator>();
        officer.gameObject.AddComponent<SphereCollider>().radius = 0.6f;
        officer.HashString = Names("PoliceHash", 10);
        // Each of the ten hash names gets an id slot.
        officer.HashIDs = new int[10];
        officer.PatrollingPoints = new[] { Blank("PointA").transform, Blank("PointB").transform };
        officer.player = player.transform;
        GameObject range = Blank("Range", officer.transform);
        range.AddComponent<SphereCollider>().radius = 10;
        // The range sphere, of radius 10, starts inactive; col points at it.
        range.SetActive(false);
        officer.col = range.transform;
        officer.distanceFromPlayer = 4;
        officer.gunSparkTime = 0.1f;
        officer.Spark = Blank("Spark", officer.transform);
        officer.audioSource = Make<AudioSource>("PoliceAudio", officer.transform).transform;
        officer.shootSound = new AudioClip();
        officer.health = 100;
        // Level2 completes the mission only on PoliceDie(true), and this is the level's only
        // officer.
        officer.iAmLast = true;
        officer.levelObjectives = level.transform;

        countdown = Make<TimerClass>("Timer", ui.transform);
        countdown.gameObject.AddComponent<Text>();
        // A timer of 45 is under the 60-second cap in Main's loop.
        countdown.timer = 45;
        countdown.GOM = Blank("GameOver", ui.transform);
        // The game-over object starts hidden.
        countdown.GOM.SetActive(false);
    }
}
