/*
 * Builds a two-paddle ball game from engine objects and drives it from lines of text. Load
 * registers Build as scene 0, loads it and runs one frame. Play then passes each input line to Do
 * and prints the Status line it returns. Build wires each script to the objects it uses and keeps
 * the ones read later in the static fields, so Load must run before Do or Status. Do calls a
 * method on the buttons or options script, moves the mouse, or advances game time; a click or
 * mouse move runs one frame, and wait runs as many frames as its seconds need.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>The start: builds the game's scene, runs the frames and plays typed commands.</summary>
public static class Scene
{
    /// <summary>
    /// Filled by Build whenever scene 0 is built, reloads included, so after a reload they point at
    /// the new objects; they are null before Load.
    /// </summary>
    public static GameObject Ball, Bar1, Bar2, GameCamera, Countdown, MenuPausa, EndMenu, Winner, Loser;
    public static Text P1Score, P2Score;
    public static MenuButtonsFunctions Buttons;
    public static DificultadYpuntospvictoria Options;
    /// <summary>
    /// The objects Status lists when active, in this order, e.g. "shown: MenuCamera MenuVideo" at
    /// the start.
    /// </summary>
    static GameObject[] shown;

    public static void Main() => Play(Console.In);

    public static void Play(TextReader input)
    {
        Load();
        Console.WriteLine(Status());
        // Quitting is checked before each read, so once a line quits (e.g. Exit) the rest of the
        // input is left unread; the loop also ends when ReadLine gives null at the end of input.
        for (string line; !Engine.Quitting && (line = input.ReadLine()) != null;)
            Console.WriteLine(Do(line));
    }

    /// <summary>Loads scene 0 and runs the first frame, seen before any click.</summary>
    public static void Load()
    {
        // The centre of the stub's 1920 × 1080 screen, which the camera at the origin maps to
        // world (0, 0), so the paddle that follows the mouse starts at y 0.
        Input.mousePosition = new Vector3(960, 540, 0);
        Engine.Register(0, Build);
        Engine.Load(0);
        // One frame, so every active script has had Start before the first command.
        Engine.Run(Engine.Step);
    }

    /// <summary>
    /// A button's method name calls it as the button would, `mouse X Y` moves the mouse, `wait S`
    /// runs S seconds; a click or a mouse move takes one frame.
    /// </summary>
    public static string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only a one-word line can be a button, and only a public instance method declared on the
        // script's own class counts, so inherited names such as Invoke or SendMessage are not
        // commands; Buttons is tried before Options.
        var script = new MonoBehaviour[] { Buttons, Options }.FirstOrDefault(s => words.Length == 1
            && s.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
        // Every word after the first must parse as an invariant-culture number, and any other word
        // becomes NaN. Contains compares with Equals, which treats NaN as equal to NaN (where ==
        // would not), so one bad word rejects the line, e.g. "wait x".
        var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
        if (numbers.Contains(float.NaN))
            return $"unknown command: {line}";
        if (script != null)
            script.SendMessage(words[0]);
        else if (words.Length == 3 && words[0] == "mouse")
            Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
        else if (words.Length != 2 || words[0] != "wait")
            return $"unknown command: {line}";
        // "wait 0.1" runs Math.Round(0.1 / 0.02) = 5 frames; a button or mouse line runs one.
        Engine.Run(words[0] == "wait" ? numbers[0] : Engine.Step);
        return Status();
    }

    public static string Status()
    {
        var ball = Ball.transform.position;
        var camera = Camera.main.transform.position;
        // Invariant culture keeps a dot as the decimal sign on any machine, and the tests match
        // these exact strings.
        return string.Create(CultureInfo.InvariantCulture,
            $"t={Time.time:0.00} score {P1Score.text}-{P2Score.text} countdown {Countdown.GetComponent<Text>().text}{(Countdown.activeSelf ? "" : " (hidden)")}" +
            $" ball ({ball.x:0.00}, {ball.y:0.00}) speed {Ball.GetComponent<Rigidbody2D>().velocity.magnitude:0.00}" +
            $" paddles {Bar1.transform.position.y:0.00} {Bar2.transform.position.y:0.00} camera ({camera.x:0.00}, {camera.y:0.00})" +
            $" shown: {string.Join(" ", shown.Where(o => o.activeSelf).Select(o => o.name))}");
    }

    static void Build()
    {
        // Both cameras carry the MainCamera tag and only one is active at a time. Camera.main
        // takes the first active one, so it follows whichever camera the buttons switch on.
        var menuCamera = Make("MenuCamera", 0, 0, "MainCamera");
        GameCamera = Make("GameCamera", 0, 0, "MainCamera", false);
        foreach (var camera in new[] { menuCamera, GameCamera })
        {
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
        }
        GameCamera.AddComponent<CameraShaker>().ShakingTime = .3f;
        var menuVideo = Make("MenuVideo");
        var gameVideo = Make("GameVideo", shown: false);
        var music = Make("MenuMusic").AddComponent<AudioSource>();
        var audio = Make("GameAudio").AddComponent<AudioSource>();
        Countdown = Make("Countdown");
        var spark = Make("Spark");

        // Ball, paddles and walls are all boxes, but the physics step moves only objects with a
        // Rigidbody2D, so only the ball moves by velocity.
        Ball = Box("Ball", 0, 0, .3f, .3f);
        Ball.AddComponent<Rigidbody2D>();
        var ball = Ball.AddComponent<BallBehavior>();
        ball.RespawnPoint = Make("RespawnPoint").transform;
        ball.spark = spark.AddComponent<ParticleSystem>();
        ball.sparkobject = spark;
        ball.gameaduiosource = audio;
        ball.Bounce = new AudioClip { name = "Bounce" };
        ball.NextRoundText = Countdown.AddComponent<Text>();
        ball.NextroundtextObject = Countdown;
        // Not 100: a launch toward the left (-100) would then cancel the kick's x and leave the
        // ball going straight up and down.
        ball.ballforce = 200;

        Bar1 = Box("Bar1", -8, 0, .5f, 2, "P1");
        Bar2 = Box("Bar2", 8, 0, .5f, 2, "P2");
        foreach (var bar in new[] { Bar1, Bar2 })
        {
            var behavior = bar.AddComponent<BarBehavior>();
            behavior.Bar1 = Bar1;
            behavior.Bar2 = Bar2;
            behavior.balltransform = Ball.transform;
        }
        // The inner faces lie at 3.0 and -4.35, so with its half size of 0.15 the ball's centre
        // turns back at 2.85 and at -4.2.
        Box("TopWall", 0, 3.5f, 20, 1, "WALL");
        Box("BottomWall", 0, -4.85f, 20, 1, "WALL");
        var point = new AudioClip { name = "point" };
        // The side walls have inner faces at ±9.0; both wall scripts share the one point clip and
        // the game's AudioSource.
        var left = Box("LeftWall", -9.5f, 0, 1, 20, "PointWall").AddComponent<Leftwall>();
        left.gameaudiosource = audio;
        left.point = point;
        var right = Box("RightWall", 9.5f, 0, 1, 20, "PointWall").AddComponent<rightwall>();
        right.gameaudiosource = audio;
        right.point = point;

        Winner = Make("Winner", shown: false);
        Loser = Make("Loser", shown: false);
        foreach (var end in new[] { Winner, Loser })
        {
            end.AddComponent<Animator>();
            end.AddComponent<Onenableanimation>();
        }
        var score = Make("Score").AddComponent<ScoreSystem>();
        score.GameAudiosource = audio;
        score.Win = new AudioClip { name = "Win" };
        score.Lose = new AudioClip { name = "Lose" };
        // The same Text components feed ScoreSystem and the score that Status shows.
        score.p1score = P1Score = Make("P1Score").AddComponent<Text>();
        score.p2score = P2Score = Make("P2Score").AddComponent<Text>();
        score.Winner = Winner;
        score.Loser = Loser;

        Options = Make("Options").AddComponent<DificultadYpuntospvictoria>();
        Options.MenuPausa = MenuPausa = Make("MenuPausa", shown: false);
        Options.menu = EndMenu = Make("EndMenu", shown: false);
        Options.Bola = Ball;

        Buttons = Make("Buttons").AddComponent<MenuButtonsFunctions>();
        Buttons.MenuCamera = menuCamera;
        Buttons.GameCamera = GameCamera;
        Buttons.MenuVideo = menuVideo;
        Buttons.GameVideo = gameVideo;
        Buttons.menuvideoplayer = menuVideo.AddComponent<VideoPlayer>();
        Buttons.gamevideoplayer = gameVideo.AddComponent<VideoPlayer>();
        Buttons.MenuAudiosource = music;
        Buttons.GameAudiosource = audio;
        // The order of this array sets the order of the names Status prints.
        shown = new[] { menuCamera, GameCamera, menuVideo, gameVideo, MenuPausa, EndMenu, Winner, Loser };
    }

    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", bool shown = true)
    {
        // The tag is set before SetActive, and the constructor has already added the object to the
        // engine's scene, so a hidden object is still kept and can be shown later.
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.SetActive(shown);
        return o;
    }

    /// <summary>A solid of the given size.</summary>
    static GameObject Box(string name, float x, float y, float width, float height, string tag = "Untagged")
    {
        var o = Make(name, x, y, tag);
        // The collider is centred on the position; e.g. Bar1 at x -8 with width 0.5 spans -8.25 to
        // -7.75.
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return o;
    }
}
