/*
 * Runs the game from the console. Start resets the engine, the random seed, the ad network and
 * Play Games from the parsed options, registers the achievements, the leaderboards and both
 * scenes, then loads the main menu and runs two frames. Main then reads lines until input ends or
 * "quit", and passes each one to Run. Run sends click, touch and send to helpers that act on
 * active objects and then run one frame. Wait runs frames for a span of seconds. Show reads
 * GameManager.Instance and the active objects into a text snapshot. Start must come before any
 * Run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// The settings of one run; each has a command-line option.
/// </summary>
public class HostOptions
{
    /// <summary>
    /// Relative by default; Start makes it absolute with Path.GetFullPath, resolved against the
    /// current working directory.
    /// </summary>
    public string DataPath = "game-data";
    /// <summary>
    /// Differs from run to run unless --seed is given; the same seed gives Random.InitState the
    /// same random sequence.
    /// </summary>
    public int Seed = Environment.TickCount;
    public string Account;
    public bool HasAds = true;
    public string RewardType = "lives";
    public double RewardAmount = 3;

    /// <summary>
    /// Each option reads its values by advancing i, so a missing value throws
    /// IndexOutOfRangeException and a bad number throws FormatException. A repeated option keeps
    /// its last value. For example, "--reward coins 2.5" sets type "coins" and amount 2.5; the
    /// invariant culture rejects "2,5".
    /// </summary>
    public static HostOptions Parse(string[] args)
    {
        HostOptions options = new HostOptions();
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--data": options.DataPath = args[++i]; break;
                case "--seed": options.Seed = int.Parse(args[++i]); break;
                case "--account": options.Account = args[++i]; break;
                case "--no-ads": options.HasAds = false; break;
                case "--reward":
                    options.RewardType = args[++i];
                    options.RewardAmount = double.Parse(args[++i], CultureInfo.InvariantCulture);
                    break;
                default: throw new ArgumentException("unknown option " + args[i] + "; options: --data DIR, --seed N, --account NAME, --no-ads, --reward TYPE AMOUNT");
            }
        }
        return options;
    }
}

/// <summary>
/// Does Unity's part on the engine stand-in: starts the game in its first scene, runs frames and
/// takes typed commands in place of the touch screen and the physics engine.
/// </summary>
public class Host
{
    /// <summary>
    /// Used for the banner in Main and for the reply to an unknown command in Run.
    /// </summary>
    public const string COMMANDS = "click NAME, press BUTTON, touch A B, send NAME MESSAGE, wait SECONDS, show, quit";

    public static void Main(string[] args)
    {
        Host host = Start(HostOptions.Parse(args));
        Console.WriteLine("Commands: " + COMMANDS);
        string line;
        // A line is compared after trimming, so " quit " also stops; blank lines are skipped
        // without running a frame.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine("> " + host.Run(line));
            }
        }
    }

    /// <summary>
    /// A clean world: the stand-ins get this run's settings, the Play Console its achievements and
    /// boards, and the main menu loads and starts.
    /// </summary>
    public static Host Start(HostOptions options)
    {
        Engine.Reset(Path.GetFullPath(options.DataPath));
        Random.InitState(options.Seed);
        AdNetwork.Reset(options.HasAds, options.RewardType, options.RewardAmount);
        PlayGamesPlatform.Reset(options.Account);
        PlayGamesPlatform.Instance.AddAchievement("YOUR_ACHIEVEMENT_PLAY_10_GAMES_ID", 10, true);
        PlayGamesPlatform.Instance.AddAchievement("YOUR_ACHIEVEMENT_PLAY_100_GAMES_ID", 100, false);
        PlayGamesPlatform.Instance.AddAchievement("YOUR_ACHIEVEMENT_PLAY_1000_GAMES_ID", 1000, false);
        PlayGamesPlatform.Instance.AddLeaderboard("YOUR_LEADERBOARD_LEVEL_ID");
        PlayGamesPlatform.Instance.AddLeaderboard("YOUR_LEADERBOARD_SCORE_ID");
        // The scene builders must be registered before the main menu is loaded by name.
        Scenes.Register();
        SceneManager.LoadSceneAsync(Tags.MAINMENU_SCENE);
        Host host = new Host();
        // Rounds to exactly two frames, so the asynchronous menu load has run before the first
        // command arrives.
        host.Wait(2 * Engine.FRAME_SECONDS);
        return host;
    }

    /// <summary>
    /// Runs one command line and says what it did.
    /// </summary>
    public string Run(string line)
    {
        // The line splits into at most two parts, the command and the rest. For "send Main Camera
        // Foo", words[0] is "send" and rest is "Main Camera Foo"; the rest is trimmed, so extra
        // spaces after the command do no harm.
        string[] words = line.Trim().Split(new char[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                return AndFrame(Click(rest));
            case "press":
                // No frame runs here, so a later command or wait lets the game see the button.
                Engine.PressButton(rest);
                return rest + " is down in the next frame";
            case "touch":
                // Only two single-word names fit, so a name containing spaces gives the usage
                // reply; an empty rest splits to one part and gets the same reply.
                string[] names = rest.Split(' ');
                return AndFrame(names.Length == 2 ? Touch(names[0], names[1]) : "usage: touch A B");
            case "send":
                // Splitting at the last space lets the object name contain spaces, but not the
                // message. With no space, split is -1 and the usage reply is returned.
                int split = rest.LastIndexOf(' ');
                GameObject receiver = split < 0 ? null : GameObject.Find(rest.Substring(0, split));
                if (receiver == null)
                {
                    return AndFrame("usage: send NAME MESSAGE, with NAME an active object");
                }
                receiver.SendMessage(rest.Substring(split + 1));
                return AndFrame("sent " + rest.Substring(split + 1) + " to " + receiver.name);
            case "wait":
                float seconds;
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    return "usage: wait SECONDS";
                }
                Wait(seconds);
                // Echoes the typed text, while Wait rounds the time to whole frames.
                return "waited " + rest + " s";
            case "show":
                return Show();
            default:
                return "unknown command; commands: " + COMMANDS;
        }
    }

    /// <summary>
    /// The frame count is seconds / FRAME_SECONDS, rounded. Math.Round rounds halves to even, so
    /// 2.5 frame lengths run 2 frames and 3.5 run 4. Zero, negative or very small spans run no
    /// frames.
    /// </summary>
    public void Wait(float seconds)
    {
        for (int frames = (int)Math.Round(seconds / Engine.FRAME_SECONDS); frames > 0; frames--)
        {
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// Runs one frame after a click, touch or send, as a device's frames go on; returns what the
    /// command said.
    /// </summary>
    private static string AndFrame(string said)
    {
        Engine.RunFrame();
        return said;
    }

    private static string Click(string name)
    {
        // GameObject.Find sees only active objects, so a button on a hidden panel is reported as
        // missing.
        GameObject go = GameObject.Find(name);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button == null)
        {
            return "no active button " + name;
        }
        return button.Press() ? "clicked " + name : name + " is not interactable";
    }

    /// <summary>
    /// Each side gets OnTriggerEnter with the other's collider when either is a trigger, else
    /// OnCollisionEnter.
    /// </summary>
    private static string Touch(string a, string b)
    {
        Collider first = Find(a, null);
        // The second collider is searched for only when the first was found, and never matches the
        // first, so the reply names whichever one is missing.
        Collider second = first == null ? null : Find(b, first);
        if (second == null)
        {
            return "no active collider " + (first == null ? a : b);
        }
        if (first.isTrigger || second.isTrigger)
        {
            first.SendMessage("OnTriggerEnter", second);
            second.SendMessage("OnTriggerEnter", first);
        }
        else
        {
            first.SendMessage("OnCollisionEnter", new Collision(second));
            second.SendMessage("OnCollisionEnter", new Collision(first));
        }
        return first.name + " touched " + second.name;
    }

    /// <summary>
    /// The first active collider with that object name or tag, or, given another collider, the
    /// match nearest to it.
    /// </summary>
    private static Collider Find(string nameOrTag, Collider near)
    {
        Collider found = null;
        float nearest = float.MaxValue;
        // Without near, the first match in FindObjectsOfType order is returned. With near, near
        // itself is skipped, so "touch Monster Monster" pairs the first monster with the nearest
        // other monster. Ties keep the earlier match because the comparison is strict.
        foreach (Collider collider in Object.FindObjectsOfType<Collider>())
        {
            if (collider == near || (collider.name != nameOrTag && collider.tag != nameOrTag))
            {
                continue;
            }
            if (near == null)
            {
                return collider;
            }
            float distance = (collider.transform.position - near.transform.position).magnitude;
            if (distance < nearest)
            {
                nearest = distance;
                found = collider;
            }
        }
        return found;
    }

    private static string Show()
    {
        StringBuilder text = new StringBuilder("scene " + SceneManager.GetActiveScene().name);
        GameManager game = GameManager.Instance;
        text.Append("; score " + game.m_score + ", health " + game.m_health + ", level " + game.m_level + ", sound " + (game.m_soundOn ? "on" : "off"));
        // A Text whose parent carries a Button is printed as that button's label, marked if not
        // interactable; any other Text is printed by its object name.
        foreach (Text label in Object.FindObjectsOfType<Text>())
        {
            Button button = label.transform.parent == null ? null : label.transform.parent.gameObject.GetComponent<Button>();
            text.Append(button == null ? "\n  " + label.name + ": " + label.text
                : "\n  [" + button.name + "] " + label.text + (button.interactable ? "" : " (disabled)"));
        }
        // Collected once and reused for the open-panel list and the tag counts; hidden panels and
        // hidden objects do not appear.
        Transform[] actives = Object.FindObjectsOfType<Transform>();
        foreach (Transform panel in actives)
        {
            if (panel.name.EndsWith("Panel") || panel.name.EndsWith("Popup") || panel.name.EndsWith("Dialog") || panel.name.StartsWith("Loading Screen"))
            {
                text.Append("\n  open: " + panel.name);
            }
        }
        GameObject player = GameObject.FindGameObjectWithTag(Tags.PLAYER_TAG);
        if (player != null)
        {
            text.Append("\n  player at " + player.transform.position);
        }
        if (SceneManager.GetActiveScene().name == Tags.GAMEPLAY_SCENE)
        {
            text.Append("\n  active:");
            // Each tag is counted over the same snapshot and appended in this order, with a
            // separator after the first.
            string[] tags = { Tags.PLATFORM_TAG, Tags.MONSTER_TAG, Tags.HEALTH_TAG, Tags.SPACESHIP_TAG, Tags.PLAYER_BULLET_TAG, Tags.MONSTER_BULLET_TAG };
            for (int i = 0; i < tags.Length; i++)
            {
                int count = 0;
                foreach (Transform active in actives)
                {
                    count += active.tag == tags[i] ? 1 : 0;
                }
                text.Append((i == 0 ? " " : ", ") + count + " " + tags[i]);
            }
            // Relies on the gameplay scene having "Main Camera" and the background object with a
            // MeshRenderer, both built by Scenes.BuildGameplay.
            text.Append("\n  camera at " + GameObject.Find("Main Camera").transform.position + ", background offset "
                + GameObject.Find(Tags.BACKGROUND_GAME_OBJ).GetComponent<MeshRenderer>().material.mainTextureOffset);
        }
        return text.ToString();
    }
}
