// The scenes, built in code in the place of Unity's scene files: only the objects that the scripts
// find by name, are wired to or meet through a trigger. Art is blank placeholders with names.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The build list: 0 Splash, 1 MainMenu (the background GamePlayManager knows), n + 1 GamePlay n.</summary>
    public static void Register()
    {
        // Splash holds only the AdsManager; its Awake, which sets AdsManager.Instance, runs in the
        // extra frame that Program.Start steps after this load, before it asks for MainMenu.
        Engine.AddScene("Splash", () => new GameObject("AdsManager").AddComponent<AdsManager>());
        Engine.AddScene("MainMenu", MainMenuScene);
        // Build indices follow the order of AddScene calls, so GamePlay n lands at index n + 1:
        // GamePlay1 is 2, GamePlay10 is 11.
        for (int n = 1; n <= 10; n++)
            Engine.AddScene("GamePlay" + n, GamePlayScene);
    }

    /// <summary>
    /// Objects are placed by world coordinates through transform.position and turned only about y;
    /// callers that need a tilt overwrite rotation afterwards, as the camera and barriers do.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, float turn = 0)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.transform.position = new Vector3(x, y, z);
        o.transform.rotation = Quaternion.Euler(0, turn, 0);
        return o;
    }

    /// <summary>
    /// click may be null: Program's click invokes onClick with ?., so such a button does nothing
    /// until a script wires it.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action click)
    {
        var o = Make(name, parent);
        o.AddComponent<Button>().onClick = click;
        return o;
    }

    /// <summary>
    /// The box is x by y by z, centred up above the object's position; with trigger set, every pair
    /// it is in gets OnTriggerEnter and OnTriggerExit from Engine.Touch instead of
    /// OnCollisionEnter. For a train, up 2 centres the 4-high box at y 2.16.
    /// </summary>
    static void Box(GameObject o, float x, float y, float z, bool trigger = false, float up = 0)
    {
        var box = o.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.center = new Vector3(0, up, 0);
        box.isTrigger = trigger;
    }

    static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>
    /// Writes a public field chosen by name; GetField gives null for a name the type lacks, so
    /// SetValue then throws and the scene build stops.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

    /// <summary>GamePlayManager's part, shared by MainMenu (its background) and the GamePlay scenes.</summary>
    static GamePlayManager Crossing()
    {
        var manager = Make("GamePlayManager");
        var game = manager.AddComponent<GamePlayManager>();
        manager.AddComponent<AudioSource>();
        game.GreenA = Art<Material>("GreenA");
        game.RedA = Art<Material>("RedA");
        game.BellSound = Art<AudioClip>("bell");
        game.ButtonSound = Art<AudioClip>("button");
        game.TrainNoise = Art<AudioClip>("train");
        // The camera sits 60 up, turned 90 about x to look straight down; Program's tap sends an
        // object's x and z as the screen point.
        var camera = Make("Main Camera", null, 0, 60, 0);
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<Camera>();

        var canvas = Make("Canvas");
        var gameplay = game.Panel_Gameplay = Make("Panel_Gameplay", canvas);
        Button("PAUSE", gameplay, game.PAUSE);
        Button("S", gameplay, null).AddComponent<Image>();
        // The only Slider in either scene, so it is the one Program's slide command sets; it
        // starts at 60 of 65.
        var slider = Make("Slider", gameplay).AddComponent<Slider>();
        slider.maxValue = 65;
        slider.value = 60;
        var timer = Make("timer", gameplay);
        timer.AddComponent<Animator>().enabled = false;
        game.CountDownTimer = timer.AddComponent<Text>();
        Make("TimerBgFlare", gameplay).AddComponent<Image>();
        Make("TimerBgFlare1", gameplay).AddComponent<Image>();
        game.TaskTimer = Make("TaskTimer", gameplay).AddComponent<Text>();
        var paused = game.Panel_Paused = Make("Panel_Paused", canvas);
        Button("RESUME", paused, game.RESUME);
        Button("RESTART", paused, game.RESTART);
        Button("HOME", paused, game.HOME);
        var complete = game.Panel_Complete = Make("Panel_Complete", canvas);
        Button("NEXT", complete, game.NEXT);
        Button("RESTART", complete, game.RESTART);
        Button("HOME", complete, game.HOME);
        Button("RateUs", complete, game.RateUs);
        var failed = game.Panel_Failed = Make("Panel_Failed", canvas);
        game.TextFailed = Make("TextFailed", failed);
        game.TextFailed.AddComponent<Text>();
        Button("RESTART", failed, game.RESTART);
        Button("HOME", failed, game.HOME);
        var offer = game.Panel_RewVideo = Make("Panel_RewVideo", canvas);
        Button("RewardedYes", offer, game.RewardedYes);
        Button("RewardedNo", offer, game.RewardedNo);
        game.Panel_Help = Make("Panel_Help", canvas);
        Button("MissionStart", game.Panel_Help, game.MissionStart);
        for (int i = 1; i <= 3; i++)
            Make("HelpText" + i, game.Panel_Help).AddComponent<Text>();

        game.ENV = Make("ENV");
        Make("Quad (1)").AddComponent<MeshRenderer>();
        var center = Make("Center");
        center.AddComponent<AudioSource>();
        var fire = Make("fire");
        // The trains start 255 out on opposite tracks: train1 at x 10.41, z 255, facing -z, train2
        // at x -13.3, z -255, facing +z; each TRAIN_TRIGGER sits at z ±245 on its train's track,
        // at the far end from that train's start.
        Train("train1", 10.41f, 255, 180, center, fire);
        Train("train2", -13.3f, -255, 0, center, fire);
        Box(Make("TRAIN_TRIGGER1", null, 10.41f, 1, -245), 4, 4, 2, true);
        Box(Make("TRAIN_TRIGGER2", null, -13.3f, 1, 245), 4, 4, 2, true);
        // Two signal triggers named alike, 40 from the centre on each track, their red light off
        // so look prints "off" until a script enables it; tap finds only the first by name.
        foreach (var (x, z) in new[] { (10.41f, 40f), (-13.3f, -40f) })
        {
            var signal = Make("RED_IND_TRAIN", null, x, 1, z);
            Box(signal, 4, 4, 2, true);
            var light = signal.AddComponent<MeshRenderer>();
            light.material = Art<Material>("RedLight");
            light.enabled = false;
        }
        return game;
    }

    /// <summary>A train, heading along z, with five cars for its looks.</summary>
    static void Train(string name, float x, float z, float heading, GameObject center, GameObject fire)
    {
        var train = Make(name, null, x, 0.16f, z, heading);
        train.AddComponent<Rigidbody>();
        train.AddComponent<AudioSource>();
        Box(train, 3, 4, 10, false, 2);
        var trigger = train.AddComponent<TrainTrigger>();
        trigger.TrainNoise = Art<AudioClip>("train");
        trigger.CrashSiern = Art<AudioClip>("crash siren");
        trigger.Center = center;
        trigger.fire = fire;
        for (int i = 0; i < 5; i++)
            Make("car" + i, train, x, 0.16f, z).AddComponent<MeshRenderer>();
    }

    /// <summary>Where the barriers stand (x, z) and their heading: A, B, C, D in GamePlay, Barrier1 to 4 in the menu.</summary>
    static readonly (float x, float z, float heading)[] Barriers = { (-18, -5, 180), (15, 5, 0), (-17, -25, 90), (14, 25, 270) };

    static void GamePlayScene()
    {
        var game = Crossing();
        // Road barriers' arms, lowered across their lanes at the look-ahead rays' height: A for the
        // +x lane (z = -2) before train2's track, B for the -x lane (z = 2) before train1's track.
        // C and D are train2's and train1's signals, beside their tracks.
        for (int i = 0; i < 4; i++)
        {
            var (x, z, heading) = Barriers[i];
            // The -90 about x replaces Make's rotation while keeping the table's heading about y.
            var parent = Make("Barrier" + "ABCD"[i], null, x, 0.9f, z);
            parent.transform.rotation = Quaternion.Euler(-90, heading, 0);
            // Only A and B, the road barriers, are tagged Vehicle and get a solid box; C and D
            // carry only their tap target.
            if (i < 2)
            {
                parent.tag = "Vehicle";
                Box(parent, 0.3f, 5, 0.3f, false, 2.5f);
            }
            // The tap target sits 2 further out along z than its barrier, with a solid 1-unit box:
            // A at z -5 gives -7, B at 5 gives 7, C -27, D 27.
            var tap = Make("BARIER" + "ABCD"[i], parent, x, 0.5f, z + Math.Sign(z) * 2);
            Box(tap, 1, 1, 1);
            Make("Sign", tap).AddComponent<MeshRenderer>().material = game.GreenA;
        }
        for (int i = 1; i <= 4; i++)
        {
            Set(game, "Green" + i, Make("Green" + i));
            Set(game, "Red" + i, Make("Red" + i));
        }

        string[] names = { "TANKER", "BUS", "VAN", "TAXI", "PICKUP", "PICKUPP", "YELLOWCAR", "AMBULANCE" };
        // Each kind gets a car in the +x lane at z -2, heading 90, from x -30 outward by 12
        // (TANKER -30, BUS -42, AMBULANCE -114), and a " (1)" twin mirrored in the -x lane at z 2,
        // heading 270; AMBULANCE has no twin, making 15.
        for (int i = 0; i < names.Length; i++)
        {
            Vehicle(names[i], -30 - 12 * i, -2, 90);
            if (names[i] != "AMBULANCE")
                Vehicle(names[i] + " (1)", 30 + 12 * i, 2, 270);
        }
        var ambulance = GameObject.Find("AMBULANCE");
        Make("RedLight", ambulance);
        Make("BlueLight", ambulance);
        ambulance.AddComponent<AmbulanceLights>();
        // The road triggers stand at x ±120, just past the farthest start of ±114; VC at the
        // centre is 0.5 wide and 8 deep, spanning z -4 to 4 across both lanes.
        Box(Make("ROAD_TRIGGER1", null, -120, 1, 0), 2, 4, 10, true);
        Box(Make("ROAD_TRIGGER2", null, 120, 1, 0), 2, 4, 10, true);
        Box(Make("VC", null, 0, 1, 0), 0.5f, 4, 8, true);

        var sound = Make("SoundOnOFF_GP");
        sound.AddComponent<AudioSource>();
        var onOff = sound.AddComponent<SoundOnOFF_GP>();
        onOff.S = GameObject.Find("S");
        // S came from Crossing without a click; it is wired here because only GamePlay has
        // SoundOnOFF_GP, so in MainMenu it does nothing.
        onOff.S.GetComponent<Button>().onClick = onOff.Sound;
        onOff.SoundOnSprite = Art<Sprite>("SoundOn");
        onOff.SoundOffSprite = Art<Sprite>("SoundOff");
        onOff.impact = Art<AudioClip>("click");
    }

    static void Vehicle(string name, float x, float z, float heading)
    {
        var vehicle = Make(name, null, x, 0, z, heading);
        vehicle.tag = "Vehicle";
        vehicle.AddComponent<Rigidbody>();
        // StartsWith also matches the " (1)" twins, so both tankers and buses get an 8-long box
        // and the rest 4.
        Box(vehicle, 2, 2, name.StartsWith("TANKER") || name.StartsWith("BUS") ? 8 : 4, false, 1);
        vehicle.AddComponent<VehicleController>();
    }

    static void MainMenuScene()
    {
        // The menu reuses the crossing's camera, panels and trains, but gets none of GamePlay's
        // barriers A to D, vehicles or Green/Red fields.
        Crossing();
        var canvas = GameObject.Find("Canvas");
        var menuObject = Make("MainMenu");
        menuObject.AddComponent<AudioSource>();
        var menu = menuObject.AddComponent<MainMenu>();
        menu.levelsCount = 10;
        menu.impact = Art<AudioClip>("click");
        menu.SoundOnSprite = Art<Sprite>("SoundOn");
        menu.SoundOffSprite = Art<Sprite>("SoundOff");

        var main = menu.MainMenuPanel = Make("MainMenuPanel", canvas);
        Button("Play", main, menu.Play);
        Button("Exit", main, menu.Exit);
        menu.SoundButton = Button("SoundButton", main, menu.Sound);
        menu.SoundButton.AddComponent<Image>();
        Button("Share", main, menu.Share);
        Button("More", main, menu.More);
        Button("RateUs", main, menu.RateUs);
        menu.RotImage = Make("RotImage", main);
        menu.removeadsss = Make("removeadsss", main);
        menu.LevelsPanel = Make("LevelsPanel", canvas);
        Button("Back", menu.LevelsPanel, menu.Back);
        menu.LevelsPanel_1 = Make("LevelsPanel_1", canvas);
        for (int i = 0; i <= 10; i++)
        {
            // A fresh copy each pass: the lambda would otherwise capture the shared loop variable
            // and every button would call Levels(11).
            int level = i;
            // Level0 is a plain object, so "click Level0" reports no such object; each Level's
            // Lock starts hidden, and once a script shows it Program's click on that Level lands
            // on the Lock and does nothing.
            var button = i == 0 ? Make("Level0", menu.LevelsPanel_1) : Button("Level" + i, menu.LevelsPanel_1, () => menu.Levels(level));
            Button("Lock", button, null).SetActive(false);
        }
        menu.LevelsPanel_2 = Make("LevelsPanel_2", canvas);
        Button("RewardedVideoUnlockNextLevel", menu.LevelsPanel_2, menu.RewardedVideoUnlockNextLevel);
        Button("Cross", menu.LevelsPanel_2, menu.Cross);
        menu.ExitPanel = Make("ExitPanel", canvas);
        Button("Yes", menu.ExitPanel, menu.Yes);
        Button("No", menu.ExitPanel, menu.No);
        menu.LoadingPanel = Make("LoadingPanel", canvas);
        var howToPlay = Make("HowToPlay", canvas);
        Button("TICK", howToPlay, howToPlay.AddComponent<HowToPlay>().TICK);
        // Engine.Frame clears the skybox on every load, so only MainMenu has one for look to
        // print.
        RenderSettings.skybox = Art<Material>("Skybox");

        // The background crossing: a train entering MainMenuClosed closes it, one leaving MainMenuOpen opens it.
        var parts = new System.Collections.Generic.Dictionary<string, GameObject>();
        // Twelve parts: Barrier1 to 4 at the table's spots with an Arm and Light beneath, plus
        // GreenLight1 to 4 and RedLight1 to 4.
        for (int i = 1; i <= 4; i++)
        {
            var barrier = parts["Barrier" + i] = Make("Barrier" + i, null, Barriers[i - 1].x, 0.9f, Barriers[i - 1].z);
            Make("Light", Make("Arm", barrier)).AddComponent<MeshRenderer>();
            parts["GreenLight" + i] = Make("GreenLight" + i);
            parts["RedLight" + i] = Make("RedLight" + i);
        }
        // Both triggers share one spot and a box spanning x -20 to 20 and z -30 to 30, and each
        // gets all twelve parts by field name.
        foreach (var name in new[] { "MainMenuClosed", "MainMenuOpen" })
        {
            var trigger = Make(name, null, 0, 1, 0);
            Box(trigger, 40, 6, 60, true);
            var cube = trigger.AddComponent<MainMenuCube>();
            cube.GreenMat = Art<Material>("GreenMat");
            cube.RedMat = Art<Material>("RedMat");
            foreach (var part in parts)
                Set(cube, part.Key, part.Value);
        }
    }
}
