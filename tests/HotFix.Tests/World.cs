using System;
using System.IO;
using System.Reflection;
using HotFix;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh run of the program for each test: every singleton, scene object and hook dropped.</summary>
public abstract class World : IDisposable
{
    /// <summary>The test's own folder for the player's prefs and saves: each test starts with none.</summary>
    private readonly string m_strDir = Directory.CreateTempSubdirectory("hotfix-tests").FullName;

    protected World()
    {
        PlayerPrefs.FilePath = Path.Combine(m_strDir, "prefs.txt");
        GameData.SaveFilePath = Path.Combine(m_strDir, "save.json");
        Restart();
    }

    /// <summary>Drops every singleton and scene object, as quitting and starting the program again does (player prefs stay).</summary>
    protected static void Restart()
    {
        foreach (Type t in typeof(HotFixMain).Assembly.GetTypes())
            ClearStatic(typeof(HotFixSingleton<>), t);
        foreach (Type t in typeof(GameData).Assembly.GetTypes())
            ClearStatic(typeof(Singleton<>), t);
        var roots = (System.Collections.IList)typeof(GameObject).GetField("m_ltRoots", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        roots.Clear();
        Main.OnUpdate = Main.OnLateUpdate = Main.OnFixedUpdate = Main.OnApplicationQuitAction = null;
        UnityEngine.SceneManagement.SceneManager.pendingScene = null;
        NetEngine.TcpSocket.Instance = new NetEngine.TcpSocket();
        PublicConst.bUseNet = true;
        PublicConst.m_aCurCopeScene = null;
        if (Host.Login == null)
            Host.StartServers();
        HotFixPublicConst.loginWebUrl = Host.Login.Url;
    }

    private static void ClearStatic(Type tGeneric, Type t)
    {
        Type tClosed;
        if (t.ContainsGenericParameters)
            return;
        try { tClosed = tGeneric.MakeGenericType(t); }
        catch (ArgumentException) { return; }
        tClosed.GetField("m_aInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>Runs frames until the condition holds (at most 10 s of frames).</summary>
    protected static void WaitFor(Func<bool> aCondition)
    {
        for (int i = 0; i < 300 && !aCondition(); i++)
            Host.Wait(Host.FrameTime);
    }

    /// <summary>Boots, logs in through the server stand-ins and waits for the main-game logic.</summary>
    protected static void LogIn()
    {
        Boot(0.2f);
        WaitFor(() => Host.FindActive<UnityEngine.UI.Button>("Text_EnterBtn").Count > 0);
        Host.Command("click Text_EnterBtn");
        WaitFor(() => Current<HotFixMainGameSceneLogic>() != null);
    }

    /// <summary>Boots the way the start does, and runs frames for that long.</summary>
    protected static void Boot(float fSeconds = 1f)
    {
        Host.Start();
        Host.Wait(fSeconds);
    }

    protected static T Current<T>() where T : class
    {
        return HotFixSingleton<HotFixLogicManager>.Instance.m_aCurSceneLogic as T;
    }

    public virtual void Dispose() { Directory.Delete(m_strDir, true); }
}
