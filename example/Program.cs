/*
 * Builds an arena match and then plays it from typed lines on standard input. Main calls
 * BuildArena once, which loads the scene and wires the ball, both cars, the goals, a boost pad and
 * the GameMaster together. Each later line either moves the ball or sets the shared Input axis and
 * buttons and runs PlayerLoop.RunFrame at 1/60 s for the time it asks. After each line Main prints
 * the countdown, timer, score and both boost labels. It stops when input ends or the active scene
 * becomes Menu_Main.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Plays the Arena_Small match on the engine stand-in, doing the engine's part: builds the scene
/// from the project's scripts and runs it at 60 frames a second of game time, as typed lines say.
/// </summary>
public static class Program
{
    /// <summary>
    /// Used both as the ground object's layer and, shifted, as the mask bit 1 &lt;&lt; 8 = 256 that
    /// the ball and cars test against.
    /// </summary>
    const int groundLayer = 8;
    /// <summary>
    /// The buttons' layer; cars get it as mask 1 &lt;&lt; 5 = 32.
    /// </summary>
    const int onScreenUILayer = 5;

    public static void Main()
    {
        GameMaster gameMaster = BuildArena();
        // Car names each boost label name + "Boost", so "CarLeft" gives "CarLeftBoost"; if no such
        // active object exists, Find returns null and GetComponent throws.
        TextMeshPro boostLeft = GameObject.Find("CarLeftBoost").GetComponent<TextMeshPro>();
        TextMeshPro boostRight = GameObject.Find("CarRightBoost").GetComponent<TextMeshPro>();

        // "<seconds> [left|right] [jump] [boost]" holds the blue car's controller so for that
        // long; "ball <x> <y>" puts the ball there.
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries keeps doubled spaces from making empty words; a blank line has no
            // words and prints nothing.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }

            if (words[0] == "ball")
            {
                // A ball line needs two numbers after it; fewer words throw
                // IndexOutOfRangeException.
                gameMaster.ball.transform.position = new Vector3(Number(words[1]), Number(words[2]));
            }
            else
            {
                // If both "left" and "right" are typed, left wins with -1.
                Input.SetAxis("Horizontal", words.Contains("left") ? -1 : words.Contains("right") ? 1 : 0);
                Input.SetButton("Boost", words.Contains("boost"));
                Input.SetButton("Jump", words.Contains("jump"));
                // The frame count is the seconds times 60, rounded: "1.5 jump" runs 90 frames, and
                // "0" runs none but still prints the status.
                for (int frame = 0; frame < Math.Round(Number(words[0]) * 60); frame++)
                {
                    PlayerLoop.RunFrame(1f / 60f);
                    // Jump is pressed on the first frame only.
                    Input.SetButton("Jump", false);
                    // Checked after every frame, so the run ends on the frame the menu loads,
                    // without a last status line.
                    if (SceneManager.GetActiveScene().name == "Menu_Main")
                    {
                        Console.WriteLine("Menu_Main loaded");
                        return;
                    }
                }
            }

            // Newlines in the countdown are turned into spaces so each status stays on one output
            // line.
            string countdown = gameMaster.textCountdown.enabled ? gameMaster.textCountdown.text.Replace('\n', ' ') + " | " : "";
            Console.WriteLine(countdown + gameMaster.textTimer.text + " | " + gameMaster.teamNameLeft + " " + gameMaster.textGoalsLeft.text + " - "
                + gameMaster.textGoalsRight.text + " " + gameMaster.teamNameRight + " | boost " + boostLeft.text + " " + boostRight.text);
        }
    }

    static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Loads Arena_Small and builds it: the camera, the ground, the ball at rest on it, the blue
    /// car on the controller and the orange one on its touch buttons, both goals, a boost pad and
    /// the GameMaster that joins them.
    /// </summary>
    public static GameMaster BuildArena()
    {
        // Loading comes first because it clears the object list and resets level time; anything
        // made before it would be dropped.
        SceneManager.LoadScene("Arena_Small");

        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 5, -10);
        // At 1280x720 and camera y 5, ScreenToWorldPoint maps the screen to y from -5 to 15 and x
        // to about ±17.8, which covers the buttons at y -4.
        camera.AddComponent<Camera>().orthographicSize = 10;
        camera.AddComponent<Camerashake>();
        camera.AddComponent<CameraResolution>();

        GameObject ground = new GameObject("Ground");
        ground.layer = groundLayer;
        ground.transform.position = new Vector3(0, -1);
        // The 40x2 box centred at y -1 has its top at y 0, so the unit ball at y 0.5 rests on it.
        // Boxes that only touch edges do not count as overlapping.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 2);

        GameObject ball = new GameObject("Ball");
        ball.tag = "Ball";
        ball.transform.position = new Vector3(0, 0.5f);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<BoxCollider2D>();
        ball.AddComponent<TrailRenderer>();
        ball.AddComponent<AudioSource>();
        BallController ballController = ball.AddComponent<BallController>();
        ballController.groundLayer = 1 << groundLayer;
        ballController.lights = ball.AddComponent<SpriteRenderer>();

        GameObject master = new GameObject("GameMaster");
        master.AddComponent<AudioSource>();
        // AddComponent sends Awake and OnEnable at once, so the fields set below are first seen in
        // Start, at the first RunFrame.
        GameMaster gameMaster = master.AddComponent<GameMaster>();
        gameMaster.ball = ballController;
        gameMaster.teamNameLeft = "BLUE";
        gameMaster.teamNameRight = "ORANGE";
        gameMaster.textCountdown = Label("Countdown", "");
        gameMaster.textTimer = Label("Timer", "");
        gameMaster.textGoalsLeft = Label("GoalsLeft", "0");
        gameMaster.textGoalsRight = Label("GoalsRight", "0");
        gameMaster.clipCountdownNumber = new AudioClip();
        gameMaster.clipCountdownGo = new AudioClip();
        gameMaster.clipCoundownOvertime = new AudioClip();

        // The blue car starts at x -8 facing +1 and the orange car at x 8 facing -1.
        gameMaster.carLeft = Car("CarLeft", -8, 1, new Color(0.1f, 0.4f, 1, 1));
        gameMaster.carLeft.isControllerEnabled = true;
        CarController carRight = Car("CarRight", 8, -1, new Color(1, 0.5f, 0, 1));
        // The buttons sit at x -16, -12, 12 and 16, all at y -4, below the ground.
        carRight.buttonLeft = Button("ButtonLeft", -16);
        carRight.buttonRight = Button("ButtonRight", -12);
        carRight.buttonJump = Button("ButtonJump", 12);
        carRight.buttonBoost = Button("ButtonBoost", 16);
        gameMaster.carRight = carRight;

        // Each goal mouth is a 2x4 trigger at y 2, spanning y 0 to 4 at x ±15.
        GoalAt(-15, false, gameMaster);
        GoalAt(15, true, gameMaster);

        GameObject pad = new GameObject("BoostPad");
        // The 2x0.5 trigger spans y 0 to 0.5, on the ground between the left goal and the blue
        // car.
        pad.transform.position = new Vector3(-12, 0.25f);
        BoxCollider2D padArea = pad.AddComponent<BoxCollider2D>();
        padArea.size = new Vector2(2, 0.5f);
        padArea.isTrigger = true;
        pad.AddComponent<SpriteRenderer>();
        BoostPad boostPad = pad.AddComponent<BoostPad>();
        // Blank placeholders for the art.
        boostPad.spriteEnabled = new Sprite();
        boostPad.spriteDisabled = new Sprite();

        return gameMaster;
    }

    static TextMeshPro Label(string name, string text)
    {
        TextMeshPro label = new GameObject(name).AddComponent<TextMeshPro>();
        label.text = text;
        return label;
    }

    // A car at rest on the ground, frozen until the countdown ends, with its boost label.
    static CarController Car(string name, float x, int direction, Color color)
    {
        GameObject car = new GameObject(name);
        car.tag = "Player";
        car.transform.position = new Vector3(x, 0.5f);
        // The 2x1 box at y 0.5 puts the car's underside at y 0, on the ground.
        car.AddComponent<Rigidbody2D>().mass = 10;
        car.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        CarController controller = car.AddComponent<CarController>();
        controller.carDirection = direction;
        controller.carColor = color;
        controller.startDisabled = true;
        controller.wheelFront = car.AddComponent<WheelJoint2D>();
        controller.wheelBack = car.AddComponent<WheelJoint2D>();
        controller.groundLayer = 1 << groundLayer;
        controller.onScreenUILayer = 1 << onScreenUILayer;
        controller.boostTrail = car.AddComponent<ParticleSystem>();
        controller.shell = car.AddComponent<SpriteRenderer>();
        controller.soundMotor = car.AddComponent<AudioSource>();
        controller.soundJump = car.AddComponent<AudioSource>();
        controller.soundBoost = car.AddComponent<AudioSource>();
        controller.clipJumpGround = new AudioClip();
        controller.clipJumpExtra = new AudioClip();

        GameObject boost = new GameObject(name + "Boost");
        boost.AddComponent<TextMeshPro>();
        // The label's object is made separately from the car, so the car is the only link to it.
        boost.AddComponent<BoostAmount>().car = controller;
        return controller;
    }

    // A touch button along the bottom of the camera's view, below the ground.
    static Collider2D Button(string name, float x)
    {
        GameObject button = new GameObject(name);
        // This layer must match the bit in the cars' onScreenUILayer mask, or touches would miss
        // the buttons.
        button.layer = onScreenUILayer;
        button.transform.position = new Vector3(x, -4);
        BoxCollider2D area = button.AddComponent<BoxCollider2D>();
        area.size = new Vector2(2, 2);
        return area;
    }

    static void GoalAt(float x, bool isRightSide, GameMaster gameMaster)
    {
        GameObject goal = new GameObject(isRightSide ? "GoalRight" : "GoalLeft");
        goal.transform.position = new Vector3(x, 2);
        BoxCollider2D mouth = goal.AddComponent<BoxCollider2D>();
        mouth.size = new Vector2(2, 4);
        mouth.isTrigger = true;
        goal.AddComponent<AudioSource>();
        Goal script = goal.AddComponent<Goal>();
        script.isRightSide = isRightSide;
        script.goalExplosion = goal.AddComponent<ParticleSystem>();
        script.gameMaster = gameMaster;
    }
}
