/*
 * Drives the game's scripts from the console. Main builds a scene with Load, then for each input
 * line calls Type and prints Screen. Type either holds a key down for one frame or calls every
 * public method of that name on the active scripts. Load rebuilds a fixed set of objects and wires
 * the wheel, its pointer and the labels to each other. Every object goes through Make into the
 * shared list that Frame, Press and Screen walk. Frame sends Awake and Start to newly active
 * objects, then FixedUpdate, the pointer's trigger check and Update, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does the host's part of the engine: loads the scene, sends Awake, Start, FixedUpdate and Update, the wheel's physics and the button presses.
public static class Player
{
    /// <summary>
    /// Every object Make created, in creation order, which is the order that messages and screen
    /// lines follow.
    /// </summary>
    static readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Objects that already got Awake and Start, so each gets them only once per Load.
    /// </summary>
    static readonly HashSet<GameObject> started = new HashSet<GameObject>();
    public static LuckyRoll wheel;
    static GameObject pointer;

    static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "MainMenu");
        Console.Write(Screen());
        string line;
        // Reading stops at the end of input, where ReadLine gives null.
        while ((line = Console.ReadLine()) != null)
        {
            Type(line);
            Console.Write(Screen());
        }
    }

    static GameObject Make(string name, GameObject parent = null, string text = null)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            made.transform.SetParent(parent.transform);
        }
        if (text != null)
        {
            made.AddComponent<Text>().text = text;
        }
        // Find sees every GameObject, but Frame, Press and Screen reach only the objects added
        // here.
        objects.Add(made);
        return made;
    }

    public static void Load(string scene)
    {
        // LoadScene empties the engine's object list, and the next two lines empty the lists here,
        // so old objects drop out of Find and Frame alike.
        SceneManager.LoadScene(scene);
        objects.Clear();
        started.Clear();
        // The SDK stub answers by sending to the object named Main Camera, so Service must sit on
        // an object with that exact name.
        Service service = Make("Main Camera").AddComponent<Service>();
        service.Lock = Make("Lock", null, "");
        GameObject canvas = Make("Canvas");
        // Arguments run innermost first, so MainMenuBackground, Shop and then MainMenuShop(Clone)
        // are made in that order, each parent before its child.
        GameObject shop = Make("MainMenuShop(Clone)", Make("Shop", Make("MainMenuBackground", canvas)));
        Make("Buy1", Make("Commodity1", shop), "");
        // Hidden from the start, so it gets no messages and no screen line until a script
        // activates it.
        Make("Information", canvas, "").SetActive(false);
        Make("Panel_Menu", Make("Anchor", Make("Camera")));
        Text coinText = Make("CoinText", null, "").GetComponent<Text>();

        pointer = Make("Pointer");
        GameObject roll = Make("LuckyRoll");
        wheel = roll.AddComponent<LuckyRoll>();
        GameObject panel = Make("RollPanel", roll);
        // Six sectors named Reward1 to Reward6, 60 degrees each; UnderPointer depends on this
        // count and naming.
        for (int i = 1; i <= 6; i++)
        {
            Make("Reward" + i, panel).AddComponent<Collider2D>();
        }
        GameObject showReward = Make("ShowReward", roll, "");
        showReward.AddComponent<ShowRewardManager>();
        // Deactivated after AddComponent, so ShowRewardManager gets no Awake or Start until it is
        // shown.
        showReward.SetActive(false);
        wheel.mRoolPanel = panel.transform;
        wheel.lastText = Make("LastText", roll, "").GetComponent<Text>();
        wheel.StartCoinReward = Make("StartCoinReward", roll, "");
        wheel.StartVideoReward = Make("StartVideoReward", roll, "");
        wheel.startCoinText = wheel.StartCoinReward.GetComponent<Text>();
        wheel.startVideoText = wheel.StartVideoReward.GetComponent<Text>();
        wheel.service = service;
        wheel.coinText = coinText;
        CheckCollider checker = pointer.AddComponent<CheckCollider>();
        checker.luckRoll = wheel;
        checker.cointText = showReward.GetComponent<Text>();
        checker.showReward = showReward;

        Make("GamePlayManager").AddComponent<GamePlayManager>();
        Make("GeneralFunction").AddComponent<GeneralFunction>().appleText = Make("AppleText", null, "").GetComponent<Text>();
        Make("PlayerManager").AddComponent<PlayerMovment>();
        Make("CoinManager").AddComponent<DashyCube.CoinManager>();
        Make("ScoreHandler").AddComponent<ScoreHandler>();
        // Runs one frame so the new objects get Awake and Start before the first screen is
        // printed.
        Frame();
    }

    public static Collider2D UnderPointer()
    {
        // Maps any rotation, negative or past 360, to 0–360 measured backwards. For example, z =
        // 100 gives (-100 % 360 + 360) % 360 = 260, then (int)(260 / 60) + 1 = 5, which is
        // Reward5.
        float turn = (-wheel.mRoolPanel.eulerAngles.z % 360 + 360) % 360;
        return wheel.mRoolPanel.Find("Reward" + ((int)(turn / 60) + 1)).gameObject.GetComponent<Collider2D>();
    }

    public static void Frame()
    {
        // New objects are started first, so a script activated by the last input gets Awake and
        // Start before its first FixedUpdate.
        StartNew();
        SendToActive("FixedUpdate");
        // Stands in for a physics trigger by handing the pointer the collider of the sector
        // currently under it, every frame.
        pointer.SendMessage("OnTriggerStay2D", UnderPointer());
        SendToActive("Update");
        // A second pass starts objects that FixedUpdate or Update just activated.
        StartNew();
        // The key counts as down for this one frame only.
        Input.keyDown = KeyCode.None;
    }

    static void SendToActive(string method)
    {
        // The loop walks a copy, so a script that changes the list, as Load does, does not break
        // it.
        foreach (GameObject active in objects.Where(o => o.activeInHierarchy).ToArray())
        {
            active.SendMessage(method);
        }
    }

    static void StartNew()
    {
        GameObject[] fresh = objects.Where(o => o.activeInHierarchy && !started.Contains(o)).ToArray();
        // All Awakes run before any Start.
        started.UnionWith(fresh);
        foreach (GameObject o in fresh)
        {
            o.SendMessage("Awake");
        }
        foreach (GameObject o in fresh)
        {
            o.SendMessage("Start");
        }
    }

    public static void Type(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "press")
        {
            // A key name that fails to parse leaves keyDown at None, so the frame sees no key.
            Enum.TryParse(words[1], out Input.keyDown);
        }
        else if (words.Length > 0 && !Press(words))
        {
            Console.WriteLine("No button calls " + line);
        }
        // At least one frame runs after every line, even an empty one. Frames then repeat while
        // wheel.isStart holds, so a whole spin finishes within one input line.
        do
        {
            Frame();
        }
        while (wheel.isStart);
    }

    static bool Press(string[] words)
    {
        bool pressed = false;
        foreach (GameObject active in objects.Where(o => o.activeInHierarchy).ToArray())
        {
            foreach (MonoBehaviour script in active.GetComponents<MonoBehaviour>())
            {
                MethodInfo method = script.GetType().GetMethod(words[0]);
                // Only public methods match, and only when the words after the name supply exactly
                // one value per parameter.
                if (method != null && method.GetParameters().Length == words.Length - 1)
                {
                    // Each following word is converted to its parameter's type with
                    // Convert.ChangeType; a word that does not convert throws.
                    object[] args = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType)).ToArray();
                    // DoNotWrapExceptions lets a script's exception surface as itself rather than
                    // wrapped in TargetInvocationException.
                    method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
                    // Every matching script on every active object is called, not just the first
                    // one found.
                    pressed = true;
                }
            }
        }
        return pressed;
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject active in objects.Where(o => o.activeInHierarchy))
        {
            Text text = active.GetComponent<Text>();
            if (text != null)
            {
                screen.AppendLine(active.name + ": " + text.text);
            }
        }
        // The coin total, read from PlayerPrefs, is always printed last, even when no label shows
        // it.
        return screen.AppendLine("Coin: " + GlobalValue.Coin).ToString();
    }
}
