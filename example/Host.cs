// The start: plays the host (the game's main program) around the hot-fix layer: its frame loop, its
// scene loads, its network results and the typed commands that stand in for the engine's input and screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using HotFix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// One frame lasts 1/30 s of game time, so Wait turns seconds into frames by dividing by this;
    /// for example, 1 s gives 30 frames and 0.2 s gives 6.
    /// </summary>
    public const float FrameTime = 1f / 30f;
    /// <summary>
    /// Only the quit command sets this, and Program's read loop stops once it is true.
    /// </summary>
    public static bool bQuit;
    /// <summary>
    /// Game and Login are set by StartServers, and the tests' Restart starts the servers only while
    /// Login is still null.
    /// </summary>
    public static Servers.GameServer Game;
    public static Servers.LoginServer Login;

    /// <summary>Starts the two server stand-ins on 127.0.0.1 and points the hot-fix layer's login addresses at them.</summary>
    public static void StartServers()
    {
        Game = new Servers.GameServer();
        Game.Start();
        Login = new Servers.LoginServer();
        string strUrl = Login.Start(Game);
        HotFixPublicConst.loginWebUrl = strUrl;
        HotFixPublicConst.zonegroupWebUrl = strUrl;
        HotFixPublicConst.selectzoneWebUrl = strUrl;
    }

    /// <summary>Hooks the host's own command listener, then starts the hot-fix layer and calls its test entry.</summary>
    public static void Start()
    {
        // The host's fight-scene listener is registered before the hot-fix layer starts.
        Singleton<CommandManager>.Instance.VAddListener(OnChangeToFightScene, CommandType.CmdType_ChangeToFightScene);
        HotFixMain.Start();
        U3DToHotFixHelp.Test();
    }

    /// <summary>
    /// Commands whose bFightScene is false are ignored; otherwise the named scene is loaded and the
    /// hot-fix layer switches to its fight logic.
    /// </summary>
    private static void OnChangeToFightScene(IEngineCommandData aCmd)
    {
        var aFight = (Cmd_ChangeToFightScene)aCmd;
        if (!aFight.bFightScene)
            return;
        Console.WriteLine("[host] fight scene " + aFight.strSceneName);
        SceneManager.LoadScene(aFight.strSceneName);
        U3DToHotFixHelp.ChangeToSceneByType((int)HotFixT_LogicSceneType.E_Fight);
    }

    /// <summary>One frame of the host: scene load, network results, hot-fix update, host commands.</summary>
    public static void Frame()
    {
        // Game time advances a fixed 1/30 s per frame, however much real time passes between
        // frames.
        Time.deltaTime = FrameTime;
        // A requested scene becomes active at the start of the next frame, and only then is the
        // hot-fix layer told it has loaded.
        if (SceneManager.pendingScene != null)
        {
            string strScene = SceneManager.pendingScene;
            // The request is cleared before OnSceneLoaded, so it is reported only once, and any
            // load the callback itself requests waits for the following frame.
            SceneManager.pendingScene = null;
            SceneManager.activeScene = strScene;
            U3DToHotFixHelp.OnSceneLoaded(strScene);
        }
        // Each frame runs web results, then TCP connect, message and disconnect events, then the
        // hot-fix update, then the host's queued commands.
        WiWWWManager.Tick();
        NetEngine.TcpSocket.Instance.Tick(U3DToHotFixHelp.OnHandleConnected, U3DToHotFixHelp.OnHandleMessage, U3DToHotFixHelp.OnHandleDisconnect);
        Main.OnUpdate?.Invoke();
        Singleton<CommandManager>.Instance.VTick();
    }

    /// <summary>Runs frames for that many seconds of game time (letting real time pass for the network).</summary>
    public static void Wait(float fSeconds)
    {
        // At least one frame always runs: 0.01 s rounds to 0 frames and is raised to 1.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(fSeconds / FrameTime)); i++)
        {
            Frame();
            Thread.Sleep(15);
        }
    }

    /// <summary>
    /// The root is looked up by its tag on every access.
    /// </summary>
    public static Transform UIRoot { get { return GameObject.FindGameObjectWithTag("UIRoot").transform; } }

    /// <summary>The active objects of type T named strName under the UI root, depth first.</summary>
    public static List<T> FindActive<T>(string strName) where T : Component
    {
        var lt = new List<T>();
        Collect(UIRoot, strName, lt);
        return lt;
    }

    /// <summary>
    /// An inactive object cuts off its whole subtree. A matching object adds each of its components
    /// of type T, and then its children are visited in order, so results come out depth-first with
    /// parents first.
    /// </summary>
    private static void Collect<T>(Transform t, string strName, List<T> lt) where T : Component
    {
        if (!t.gameObject.activeSelf)
            return;
        if (t.name == strName)
            foreach (var c in t.gameObject.GetComponents())
                if (c is T a)
                    lt.Add(a);
        foreach (Transform child in t)
            Collect(child, strName, lt);
    }

    /// <summary>
    /// n is a 1-based index among the matching active buttons. The method returns an error message,
    /// or null after the click has run.
    /// </summary>
    public static string Click(string strName, int n = 1)
    {
        var lt = FindActive<Button>(strName);
        if (lt.Count < n)
            return "no active button " + strName;
        if (!lt[n - 1].interactable)
            return "button " + strName + " is not interactable";
        lt[n - 1].onClick.Invoke();
        return null;
    }

    /// <summary>
    /// Unlike Click, this sets isOn without checking interactable.
    /// </summary>
    public static string Toggle(string strName, bool bOn, int n = 1)
    {
        var lt = FindActive<UnityEngine.UI.Toggle>(strName);
        if (lt.Count < n)
            return "no active toggle " + strName;
        lt[n - 1].isOn = bOn;
        return null;
    }

    /// <summary>The open windows as a tree of active objects with what they show.</summary>
    public static string DumpUI()
    {
        var sb = new StringBuilder();
        Dump(UIRoot, 0, sb);
        return sb.ToString();
    }

    /// <summary>
    /// Each active object prints one line, indented two spaces per depth. Each component is tagged
    /// by the first type it matches; Text is shown only when it is non-empty, with its newlines
    /// escaped, and Image only when it has a sprite.
    /// </summary>
    private static void Dump(Transform t, int nDepth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf)
            return;
        sb.Append(new string(' ', nDepth * 2)).Append(t.name);
        foreach (var c in t.gameObject.GetComponents())
        {
            if (c is Text aText && aText.text != "") sb.Append(" [Text \"").Append(aText.text.Replace("\n", "\\n")).Append("\"]");
            else if (c is Slider aSlider) sb.Append(" [Slider ").Append(aSlider.value.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
            else if (c is UnityEngine.UI.Toggle aToggle) sb.Append(aToggle.isOn ? " [Toggle on]" : " [Toggle off]");
            else if (c is Button aButton) sb.Append(aButton.interactable ? " [Button]" : " [Button off]");
            else if (c is Image aImage && aImage.sprite != null) sb.Append(" [Image ").Append(aImage.sprite.name).Append(']');
        }
        sb.AppendLine();
        foreach (Transform child in t)
            Dump(child, nDepth + 1, sb);
    }

    /// <summary>drop MAINLV LV MAXLAYER LAYER M1 M2: the item-drop weights the host then holds.</summary>
    private static string Drop(string[] arr)
    {
        // The command word itself becomes n[0] = 0, and any other word that does not parse also
        // becomes 0. For example, "drop 3.7 2 10 4 0.5 1.5" calls GetItemDrop(3, 2, 10, 4, 0.5,
        // 1.5).
        var n = Array.ConvertAll(arr, s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0);
        U3DToHotFixHelp.GetItemDrop((int)n[1], (int)n[2], (int)n[3], (int)n[4], n[5], n[6]);
        var aData = Singleton<GameRunTimeData>.Instance;
        // A list that is null shows as "-"; otherwise its values are shown with at most four
        // decimals.
        Func<List<float>, string> show = lt => lt == null ? "-" : string.Join(", ", lt.ConvertAll(f => f.ToString("0.####", CultureInfo.InvariantCulture)));
        return "skill: " + show(aData.ltSkillDropW) + "\nlow-level item: " + show(aData.ltLowLvItemDropW)
            + "\nhigh-level item: " + show(aData.ltHigLvItemDropW) + "\ngold: " + show(aData.ltGoldDropW);
    }

    /// <summary>Runs one typed command; returns what it prints.</summary>
    public static string Command(string strLine)
    {
        // Runs of spaces are collapsed, and a blank line does nothing; missing or bad arguments
        // throw, and Program's loop prints the exception.
        string[] arr = strLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (arr.Length == 0)
            return null;
        string strOut = null;
        // ui, wait, drop, quit, the menu refusal and unknown commands return at once; the rest
        // break out of the switch so one frame runs.
        switch (arr[0])
        {
            case "ui":
                return DumpUI();
            case "click":
                strOut = Click(arr[1], arr.Length > 2 ? int.Parse(arr[2]) : 1);
                break;
            case "toggle":
                // Any word other than "on" turns the toggle off.
                strOut = Toggle(arr[1], arr[2] == "on", arr.Length > 3 ? int.Parse(arr[3]) : 1);
                break;
            case "wait":
                Wait(float.Parse(arr[1], CultureInfo.InvariantCulture));
                return null;
            case "scene":
                U3DToHotFixHelp.ChangeToSceneByType(int.Parse(arr[1]));
                break;
            case "menu":
                if (HotFixSingleton<HotFixLogicManager>.Instance.aHotFixMainGameSceneLogic == null)
                    return "the pause menu belongs to the main-game logic";
                U3DToHotFixHelp.OnOpenMainMenu();
                break;
            case "loading":
                U3DToHotFixHelp.OnOpenLoading(arr[1] == "on");
                break;
            case "drop":
                return Drop(arr);
            case "quit":
                // The quit hook runs before the read loop is told to stop.
                Main.OnApplicationQuitAction?.Invoke();
                bQuit = true;
                return null;
            default:
                return "unknown command " + arr[0];
        }
        // The extra frame lets the command's effect show in the next ui dump.
        Frame();
        return strOut;
    }
}
