/*
 * The host's part, as Unity and the headset do it: builds the scene objects the scripts find by
 * name, runs frames on the real clock (about 60 a second) and turns controller commands into input.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using HVRCORE;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Wallet = com.galvorio.pay.vrpay.stone.StoneBridge;

public class Headset
{
    /// <summary>
    /// About 16.7 ms.
    /// </summary>
    private const float FrameTime = 1f / 60;

    public readonly Transform canvas;
    /// <summary>
    /// Set as both left and right controller, so battery or availability set here reads alike from
    /// either hand.
    /// </summary>
    public readonly Controller controller = new Controller();
    /// <summary>
    /// Set by the quitting handler added in the constructor; Wait, Run and Program's read loop stop
    /// on it.
    /// </summary>
    public bool exited;

    private readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
    /// <summary>
    /// Starts at 0, so the first frame's step covers all time since construction.
    /// </summary>
    private double lastFrame;
    /// <summary>
    /// Click sends this object OnPointerExit before entering a different target.
    /// </summary>
    private GameObject hovered;

    /// <summary>Builds the scene; no frame runs until the first command.</summary>
    public Headset(bool android = true, string walletFile = null)
    {
        // Destroys any earlier scene and clears the quitting event, so the handler added below is
        // the only one.
        EngineHost.Reset();
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsEditor;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.quitting += () => exited = true;
        Wallet.walletFile = walletFile ?? System.IO.Path.Combine(AppContext.BaseDirectory, "Wallet", "wallet.json");
        Wallet.restart();
        // Clears handlers left by scripts of an earlier headset.
        HVRController.SwipeUpEvent = HVRController.SwipeDownEvent = null;
        HVRController.BtnHomeDown = HVRController.BtnHomePressed = HVRController.BtnHomeUp = null;
        HVRController.m_LeftController = HVRController.m_RightController = controller;

        var head = new GameObject("Head");
        head.transform.eulerAngles = new Vector3(355, 0, 0);
        HVRLayoutCore.m_CamCtrObj = head.transform;
        new GameObject("mirror");

        var stone = new GameObject("StoneCommon", typeof(StoneBridge), typeof(CrashHandler), typeof(AudioSource), typeof(AudioSource));
        var battery = new GameObject("Battery");
        battery.AddComponent<HVRBattery>().controllerIndex = ControllerIndex.RIGHT_CONTROLLER;
        for (int i = 0; i < 4; i++)
        {
            new GameObject("level" + i).transform.SetParent(battery.transform);
        }

        var game = new GameObject("GameMgr");
        // Inactive while built: a component added to an inactive object does not wake, so
        // GameMgr's Awake runs only at SetActive(true), after runType, Canvas, WindowBuffer and
        // UIPopWindow are in place.
        game.SetActive(false);
        var panel = new GameObject("UIPanel");
        panel.transform.SetParent(game.transform);
        canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        canvas.SetParent(panel.transform);
        new GameObject("WindowBuffer", typeof(RectTransform)).transform.SetParent(canvas);
        new GameObject("UIPopWindow", typeof(RectTransform)).transform.SetParent(canvas);
        game.AddComponent<GameMgr>().runType = RunType.AssetBundleLoad;
        game.SetActive(true);
    }

    /// <summary>One frame, when its time has come on the real clock.</summary>
    public void Frame()
    {
        // Clock at 1.005 s after a frame at 1.000 s: wait about 0.0117 s. A late frame runs at
        // once; missed frames are not made up.
        double wait = lastFrame + FrameTime - clock.Elapsed.TotalSeconds;
        if (wait > 0)
        {
            Thread.Sleep(TimeSpan.FromSeconds(wait));
        }
        double now = clock.Elapsed.TotalSeconds;
        // Steps by real elapsed time, sleep overshoot included.
        EngineHost.Step((float)(now - lastFrame));
        lastFrame = now;
    }

    /// <summary>Frames for the given seconds, with something done before each.</summary>
    public void Wait(float seconds, Action eachFrame = null)
    {
        double end = clock.Elapsed.TotalSeconds + seconds;
        // Zero or negative seconds run no frame.
        while (clock.Elapsed.TotalSeconds < end && !exited)
        {
            if (eachFrame != null)
            {
                eachFrame();
            }
            Frame();
        }
    }

    /// <summary>
    /// Runs one command, then frames until no reply is pending. An exception in a handler is
    /// logged, as Unity's event system does.
    /// </summary>
    public void Run(string command)
    {
        // A throwing command still runs the frames below.
        try
        {
            Control(command);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        // At least one frame runs. Step delivers only the messages queued when delivery begins, so
        // one sent by a message handler costs another frame.
        do
        {
            Frame();
        }
        while (EngineHost.MessagesPending && !exited);
    }

    /// <summary>Turns one controller command into input.</summary>
    private void Control(string command)
    {
        // "click Menu/Pay now" splits into "click" and "Menu/Pay now"; with no space the argument
        // is empty.
        string[] words = command.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "click":
                Click(arg);
                break;
            case "swipe":
                (arg == "up" ? HVRController.SwipeUpEvent : HVRController.SwipeDownEvent)?.Invoke();
                break;
            case "home":
                HVRController.BtnHomeDown?.Invoke();
                // BtnHomePressed fires before each frame of the hold; float.Parse uses the current
                // culture and throws on a bad number, which Run logs.
                Wait(float.Parse(arg), () => HVRController.BtnHomePressed?.Invoke());
                HVRController.BtnHomeUp?.Invoke();
                break;
            case "key":
                // Any key name but "space" presses KeyCode.None.
                EngineHost.PressKey(arg == "space" ? KeyCode.Space : KeyCode.None);
                break;
            case "network":
                // Any argument but "off" brings the network back.
                Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "wait":
                Wait(float.Parse(arg));
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
    }

    /// <summary>The pointer enters the active object whose path ends so, and clicks it.</summary>
    public void Click(string path)
    {
        // Only active objects are candidates. Both sides get a leading '/', so "OK" matches
        // Dialog/OK but not Dialog/NotOK; the first in depth-first order wins.
        var target = canvas.gameObject.GetComponentsInChildren<IPointerClickHandler>().Select(h => ((Component)h).gameObject)
            .FirstOrDefault(o => ("/" + PathOf(o.transform)).EndsWith("/" + path));
        if (target == null)
        {
            Console.WriteLine("nothing to click at " + path);
            return;
        }
        if (hovered != target)
        {
            // An object hidden since it was entered gets no exit.
            if (hovered != null && hovered.activeInHierarchy)
            {
                hovered.GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
            }
            hovered = target;
            target.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
        }
        target.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
    }

    /// <summary>Each active Text under the canvas as "path: text"; other leaf Images as their path and sprite.</summary>
    public string Screen()
    {
        var screen = new StringBuilder();
        // Skip(1) drops the canvas's own Transform, which comes first.
        foreach (var node in canvas.gameObject.GetComponentsInChildren<Transform>().Skip(1))
        {
            var text = node.GetComponent<Text>();
            var image = node.GetComponent<Image>();
            if (text != null && !string.IsNullOrEmpty(text.text))
            {
                screen.AppendLine(PathOf(node) + ": " + text.text);
            }
            else if (image != null && node.childCount == 0)
            {
                screen.AppendLine(PathOf(node) + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : string.Empty));
            }
        }
        return screen.ToString();
    }

    private string PathOf(Transform node)
    {
        // The node must lie below canvas; canvas/WindowBuffer/Page/Btn gives
        // "WindowBuffer/Page/Btn".
        return node.parent == canvas ? node.gameObject.name : PathOf(node.parent) + "/" + node.gameObject.name;
    }
}
