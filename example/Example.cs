// The start: does the host's part that Unity would do. It builds scene "Scene" in code (art and sounds
// are blank placeholders with a name), loads it, runs the frame loop and turns typed lines into taps:
//   <object> <method> [argument]   a tap, as a button sends it
//   wait <seconds>                 runs the game that long
//   show                           prints the screen
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Commands are read until standard input ends, when ReadLine returns null, and each one runs
/// synchronously: the game only advances inside the load, a wait or a tap.
/// </summary>
public static class Example
{
    static void Main()
    {
        Load();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // RemoveEmptyEntries lets several spaces separate words and drops leading ones, so
            // after the empty check words[0] is the command.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // Seconds are parsed with the invariant culture, so a dot is the decimal mark in every
            // locale. Engine.Run rounds to frames of 1/60 s, so wait 0.5 runs 30 frames and wait
            // 0.001 runs none.
            if (words[0] == "wait") Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "show") Show();
            else if (words.Length > 1) Tap(words[0], words[1], words.ElementAtOrDefault(2));
            else Console.WriteLine("type: <object> <method> [argument], wait <seconds> or show");
        }
    }

    /// <summary>
    /// The builder is registered first because LoadScene looks it up by name. The one frame that
    /// follows gives enabled behaviours on active objects their Start before the first command.
    /// </summary>
    public static void Load()
    {
        SceneManager.builders["Scene"] = Build;
        SceneManager.LoadScene("Scene");
        Engine.Run(1 / 60f);
    }

    /// <summary>
    /// The scene list holds child objects too, so nested objects are found. Among objects with the
    /// same name the earliest added active one wins, and inactive objects or objects outside the
    /// scene are never found.
    /// </summary>
    static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    /// <summary>
    /// GetComponentsInChildren also walks the active children, so the filter keeps only the
    /// object's own components, in the order they were added.
    /// </summary>
    static IEnumerable<Component> Components(GameObject g) => g.transform.GetComponentsInChildren<Component>().Where(c => c.gameObject == g);

    // Calls the method on a component of the object, as a button's click does, then runs a frame.
    static void Tap(string objectName, string method, string argument)
    {
        var target = Find(objectName);
        // GetMethods returns public methods only, inherited ones included, and the components are
        // searched in turn. The first method whose name matches wins, provided it takes 0
        // parameters when there is no argument and 1 when there is one. The default tuple leaves
        // both the component and the method null.
        var call = target == null ? default : Components(target)
            .SelectMany(c => c.GetType().GetMethods().Select(m => (c, m)))
            .FirstOrDefault(x => x.m.Name == method && x.m.GetParameters().Length == (argument == null ? 0 : 1));
        // This is the single parameter's type, or null when the method takes none or no method was
        // found.
        var type = call.m?.GetParameters().FirstOrDefault()?.ParameterType;
        // An int parameter takes the argument as a number. Any other parameter takes it as the
        // name of another active object whose component is passed. Without a parameter, given
        // repeats target, so the check below only tests target.
        var given = type == null || type == typeof(int) ? target : Find(argument);
        // The message names whichever is missing: the target, or the object named by the argument.
        if (target == null || given == null)
        {
            Console.WriteLine("no active object " + (target == null ? objectName : argument));
            return;
        }
        if (call.m == null)
        {
            Console.WriteLine(objectName + " has no method " + method + (argument == null ? "()" : "(argument)"));
            return;
        }
        // For a non-int parameter this is the first component of the other object that fits the
        // parameter type, or null when it has none.
        object value = type == null ? null : type == typeof(int) ? int.Parse(argument) : Components(given).FirstOrDefault(type.IsInstanceOfType);
        call.m.Invoke(call.c, type == null ? null : new[] { value });
        // One frame after the call lets Update run and lets coroutines started by the call count
        // down once before the next command.
        Engine.Run(1 / 60f);
    }

    /// <summary>
    /// Active objects are listed in scene order, and an object with text, an image and a toggle
    /// gives one line for each. An image without a sprite is skipped, since a null sprite tests
    /// false. The health fill prints with two decimals, e.g. 0.5 as 0.50.
    /// </summary>
    static void Show()
    {
        foreach (var g in Engine.scene.Where(g => g.activeInHierarchy))
        {
            if (g.GetComponent<Text>() is Text text) Console.WriteLine(g.name + ": " + text.text);
            if (g.GetComponent<Image>() is Image image && image.sprite) Console.WriteLine(g.name + ": " + image.sprite.name);
            if (g.GetComponent<Toggle>() is Toggle toggle) Console.WriteLine(g.name + ": " + (toggle.isOn ? "on" : "off"));
        }
        Console.WriteLine("health: " + Game.main.BarHealth.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates that the stub's
    /// position setter stores relative to the parent. SetActive here runs no Awake, because the
    /// object is not in the scene yet.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.position = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        var label = Obj(name, parent, active: active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// This makes six labels, name0 to name5, each starting at "0". SaveOrLoad fills indexes 0 to 5
    /// of such arrays, so each array needs six entries.
    /// </summary>
    static Text[] Labels(string name, GameObject parent) => Enumerable.Range(0, 6).Select(i => Label(name + i, parent, "0")).ToArray();

    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// A clip's length defaults to 1 second.
    /// </summary>
    static AudioClip Sound(string name, float length = 1) => new AudioClip { name = name, length = length };

    /// <summary>
    /// The obstacle has no Rigidbody2D, so the stub's physics treats it as a solid collider that
    /// moving bodies are pushed out of. With a parent it becomes the child of that wrapper, and the
    /// caller passes the wrapper on. Only the names Saw and Obstacle 2 get a spinning Saw.
    /// </summary>
    static GameObject Obstacle(string name, float damage, float radius, GameObject parent = null)
    {
        var obstacle = Obj(name, parent);
        obstacle.tag = "Obstacle";
        obstacle.AddComponent<Obstacle>().damage = damage;
        obstacle.AddComponent<PolygonCollider2D>().radius = radius;
        obstacle.AddComponent<SpriteRenderer>().sprite = Art(name);
        obstacle.AddComponent<DestGameObject>();
        if (name == "Saw" || name == "Obstacle 2") obstacle.AddComponent<Saw>();
        return obstacle;
    }

    // A piece of the shaft, 20.8 high: its walls (circles so large that they are nearly straight),
    // spawn points at four depths and its bottom "Render".
    static GameObject Segment(GameObject[] obstacles)
    {
        var segment = Obj("BackGround");
        var spawner = segment.AddComponent<RespawnObstacle>();
        spawner.Obstacle = obstacles;
        spawner.point = new List<Transform>();
        // This gives eight spawn points, at x -0.9 and 0.9 and y -4, -8, -12 and -16 below the
        // segment's top.
        for (int i = 1; i <= 4; i++)
        {
            spawner.point.Add(Obj("Left", segment, -0.9f, -4 * i).transform);
            spawner.point.Add(Obj("Right", segment, 0.9f, -4 * i).transform);
        }
        // Each wall's centre is 1002.5 out and its radius is 1000, so its inner edge stands at x =
        // ±2.5, level with y = -10.4, half the segment's height.
        foreach (var side in new[] { -1, 1 })
            Obj("Wall", segment, side * 1002.5f, -10.4f).AddComponent<PolygonCollider2D>().radius = 1000;
        // Render sits at -20.8, the segment's full height.
        Obj("Render", segment, 0, -20.8f).AddComponent<SpriteRenderer>().sprite = Art("shaft");
        return segment;
    }

    // A ragdoll: the body with its head, boost icons and four limbs on breakable joints.
    static GameObject Skin(string name, GameObject bloodSpawn)
    {
        var skin = Obj(name);
        var player = skin.AddComponent<Player>();
        player.BloodSpawn = bloodSpawn;
        player.Blood = true;
        // A drag of 1 damps the fall.
        skin.AddComponent<Rigidbody2D>().drag = 1;
        skin.AddComponent<PolygonCollider2D>().radius = 0.6f;
        var move = skin.AddComponent<Move>();
        move.speed = 0.3f;
        move.Head = Obj("Head", skin, 0, 0.6f);
        move.Head.AddComponent<SpriteRenderer>().sprite = move.HeadSp = Art(name + " head");
        move.HeadInvul = Art("invulnerable head");
        Obj("Boost2x", skin, active: false).AddComponent<BoostSprite>();
        Obj("Boost4x", skin, active: false).AddComponent<BoostSprite>();
        // Arms break at 9 and legs at 12. Each limb is a child of the body with its own
        // Rigidbody2D and collider, so collisions report to both the limb and the body.
        foreach (var (limb, x, y, breakForce) in new[] { ("ArmL", -0.45f, 0.1f, 9f), ("ArmR", 0.45f, 0.1f, 9f), ("LegL", -0.2f, -0.45f, 12f), ("LegR", 0.2f, -0.45f, 12f) })
        {
            var part = Obj(limb, skin, x, y);
            part.AddComponent<Collision>();
            part.AddComponent<HingeJoint2D>().breakForce = breakForce;
            part.AddComponent<Rigidbody2D>().drag = 1;
            part.AddComponent<PolygonCollider2D>().radius = 0.2f;
            part.AddComponent<SpriteRenderer>().sprite = Art(name + " " + limb);
        }
        return skin;
    }

    /// <summary>
    /// Only the returned roots and their children enter the scene, and they are woken in this
    /// order, so the Menu object's SaveOrLoad awakes first. It reads Menu fields that this method
    /// has already filled. Objects left out, such as the sound manager, both ragdolls, the
    /// obstacles and the second segment, get no Awake, Start or Update and cannot be found until
    /// Instantiate copies them in.
    /// </summary>
    public static IEnumerable<GameObject> Build()
    {
        var canvas = Obj("Canvas");
        var startPanel = Obj("StartPanel", canvas);
        var startButton = Label("StartButton", startPanel, "tap to start").gameObject;
        var info = Label("Info", canvas, "steer the falling ragdoll past the saws", false).gameObject;
        var lessen = Label("Lessen", canvas, "hold left or right to steer", false).gameObject;

        var gamePanel = Obj("GamePanel", canvas);
        var score = Label("Score", gamePanel, "0");
        var money = Label("Money", gamePanel, "0");
        var healthBar = Obj("HealthBar", gamePanel).AddComponent<Image>();
        var factors = new[] { Label("Money2x", gamePanel, "x2", false).gameObject, Label("Money4x", gamePanel, "x4", false).gameObject };
        var upgradesButton = Obj("UpgradesButton", gamePanel);
        upgradesButton.AddComponent<Animator>();
        var upgrades = Obj("Upgrades", gamePanel);
        upgrades.AddComponent<Animator>();
        var skills = Labels("Skill", upgrades);

        var gameOver = Obj("GameOver", canvas, active: false);
        var overScore = Label("GameOverScore", gameOver, "");
        var overBest = Label("GameOverBest", gameOver, "");
        var overMoney = Label("GameOverMoney", gameOver, "");

        var shop = Obj("Shop", canvas, active: false);
        var moneyShop = Label("MoneyShop", shop, "0");
        var items = Obj("Items", shop, active: false);
        var itemCounts = Labels("Item", items);
        var upgradesShop = Obj("UpgradeShop", shop, active: false);
        var levelBars = Enumerable.Range(0, 6).Select(i => Obj("Level" + i, upgradesShop).AddComponent<Image>()).ToArray();
        var skins = Obj("Skins", shop, active: false);
        // Skin 0 is free and already owned, and skin 1 costs 1000.
        for (int i = 0; i < 2; i++)
        {
            var skinShop = Obj("Skin" + i, skins).AddComponent<PlayerShop>();
            skinShop.idPlayer = i;
            skinShop.pricePlayer = 1000 * i;
            skinShop.bought = i == 0;
            skinShop.use = Label("Use" + i, skinShop.gameObject, "use", false).gameObject;
            skinShop.buy = Label("Buy" + i, skinShop.gameObject, "buy").gameObject;
            skinShop.toggle = Obj("Chosen" + i, skinShop.gameObject).AddComponent<Toggle>();
            skinShop.price = Label("Price" + i, skinShop.gameObject, "");
        }

        var pause = Label("Pause", canvas, "paused", false).gameObject;
        var assessment = Label("Assessment", canvas, "rate the game?", false).gameObject;
        var sound = Label("Sound", canvas, "sound off");

        var soundManager = Obj("SoundManager");
        soundManager.AddComponent<AudioSource>();
        var sounds = soundManager.AddComponent<SoundManager>();
        sounds.music = new[] { Sound("music 1", 40), Sound("music 2", 30) };
        sounds.click = Sound("click");
        sounds.hit = Sound("hit");
        sounds.cry = new[] { Sound("cry 1"), Sound("cry 2") };
        sounds.saw = Sound("saw");
        sounds.spittle = Sound("spittle");
        sounds.crunch = Sound("crunch");
        var googleplay = Obj("GooglePlay");
        googleplay.AddComponent<GPS>();

        var menuObject = Obj("Menu");
        var menu = menuObject.AddComponent<Menu>();
        menuObject.AddComponent<SaveOrLoad>();
        menu.GameOver = gameOver;
        menu.Game = gamePanel;
        menu.ShopAll = shop;
        menu.StartGame = startPanel;
        menu.Score = overScore;
        menu.Best = overBest;
        menu.Money = overMoney;
        menu.UpGradesButton = upgradesButton;
        menu.UpGrades = upgrades;
        menu.Skills = skills;
        menu.FactorsMoney = factors;
        menu.Shop = new[] { items, upgradesShop, skins };
        menu.MoneyShop = moneyShop;
        menu.ItemShop = itemCounts;
        // There are five sprites, level 1 to level 5, and SaveOrLoad picks one per upgrade by
        // level 0 to 4.
        menu.UpgradeBar = Enumerable.Range(1, 5).Select(i => Art("level " + i)).ToArray();
        menu.UpgradeBarObj = levelBars;
        menu.soundManager = soundManager;
        menu.googleplay = googleplay;
        menu.info = info;

        var blood = Obj("Blood");
        blood.AddComponent<SpriteRenderer>().sprite = Art("blood");
        var bloodSpawn = Obj("BloodSpawn");
        bloodSpawn.AddComponent<BloodSpawn>().blood = blood;
        var respawnPlayer = Obj("RespawnPlayer").AddComponent<RespawnPlayer>();
        respawnPlayer.Players = new[] { Skin("Player0", bloodSpawn), Skin("Player1", bloodSpawn) };

        var gameObject = Obj("Game");
        var game = gameObject.AddComponent<Game>();
        game.Score = score;
        game.Money = money;
        game.BarHealth = healthBar;
        game.Lessen = lessen;
        game.StartBtn = startButton;
        game.Pause = pause;
        game.AssessmentObj = assessment;
        game.soundText = sound;

        var ads = Obj("ADS");
        ads.AddComponent<ADS>();
        var objects = Obj("Objects");
        objects.AddComponent<Objects>().Obstacle = new List<GameObject>();
        // At y -9 with size 5, the stub's Renderer.isVisible counts anything between y -14 and -4
        // as on screen.
        var camera = Obj("Camera", y: -9);
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.AddComponent<CameraMove>();

        // obstacle3 is an empty wrapper whose only child is the real obstacle, with radius 0.8.
        var obstacle3 = Obj("obstacle3");
        Obstacle("obstacle3", 20, 0.8f, obstacle3);
        var obstacles = new[] { Obstacle("Obstacle 2", 20, 0.5f), Obstacle("Saw", 30, 0.5f), obstacle3, Obstacle("obstacle4", 15, 0.5f) };
        // The two segments share the same obstacle templates: first goes into the scene, and the
        // other stays outside it as the BackGround of RendererExtensions.
        var first = Segment(obstacles);
        var background = Obj("Background").AddComponent<RendererExtensions>();
        background.BackGround = Segment(obstacles);
        background.First = first;

        return new[] { menuObject, respawnPlayer.gameObject, gameObject, ads, objects, camera, background.gameObject, first, canvas };
    }
}
