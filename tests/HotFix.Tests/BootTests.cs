/*
 * Tests start-up, the hot-fix command queue and the delay timer, and each test class derives from
 * World. The boot test starts the host and checks the state straight away, while the login scene
 * is only pending and the loading slider is up. It checks again after a second, when the login
 * logic runs, the scene type is login, a scene change is in the command history and loading has
 * closed. The command tests call VTick by hand to show what runs on which tick, and the delay test
 * drives a HotFixBase through Tick to show when its timed events fire.
 */
using System.Collections.Generic;
using HotFix;
using UnityEngine;
using Xunit;

public class BootTests : World
{
    [Fact]
    public void BootOpensTheLoginWindowAndClosesLoading()
    {
        // Right after Start the update and quit hooks are already set and the login scene is only
        // pending, with exactly one loading slider shown.
        Host.Start();
        Assert.NotNull(Main.OnUpdate);
        Assert.NotNull(Main.OnApplicationQuitAction);
        Assert.Equal("Login", UnityEngine.SceneManagement.SceneManager.pendingScene);
        Assert.Single(Host.FindActive<UnityEngine.UI.Slider>("Slider"));
        // Letting one second pass is enough for the login scene to take over and for loading to
        // close.
        Host.Wait(1f);
        Assert.IsType<HotFixLoginSceneLogic>(Current<HotFixLoginSceneLogic>());
        Assert.Equal(T_CopeSceneType.E_LOGIN_SCENE, PublicConst.m_eCurSceneType);
        Assert.Contains(Singleton<CommandManager>.Instance.ltHistory, c => c is Cmd_ChangeScene);
        Assert.Single(Host.FindActive<UnityEngine.UI.Text>("Text_Tips"));
        Assert.Empty(Host.FindActive<UnityEngine.UI.Slider>("Slider"));
        Assert.False(PublicConst.bShowLoading);
    }
}

public class CommandManagerTests : World
{
    private HotFixCommandManager m_aManager { get { return HotFixSingleton<HotFixCommandManager>.Instance; } }
    /// <summary>
    /// xUnit builds a new instance for each test, so this record of which listeners ran starts
    /// empty in every test.
    /// </summary>
    private readonly List<string> m_ltRun = new List<string>();

    private void OnStart(HotFixIEngineCommandData a) { m_ltRun.Add("start"); }

    /// <summary>
    /// Queues a start command from inside a running listener; the first test shows that it waits
    /// for the next tick instead of running in the same one.
    /// </summary>
    private void OnBG(HotFixIEngineCommandData a)
    {
        m_ltRun.Add("bg");
        m_aManager.VQueueCommand(new Cmd_StartGame());
    }

    [Fact]
    public void ListenerIsRefusedTwiceAndQueuedCommandsRunOnTheNextTick()
    {
        Assert.True(m_aManager.VAddListener(OnStart, HotFixCommandType.CmdType_StartGame));
        // Adding the same handler for the same command type a second time is refused with false.
        Assert.False(m_aManager.VAddListener(OnStart, HotFixCommandType.CmdType_StartGame));
        m_aManager.VAddListener(OnBG, HotFixCommandType.CmdType_OpenBG);
        m_aManager.VQueueCommand(new Cmd_OpenBG());
        m_aManager.VQueueCommand(new Cmd_OpenSound());
        Assert.Empty(m_ltRun);
        // Nothing runs at queue time. The first tick runs the background command, whose listener
        // queues a start; the sound command has no listener here and records nothing. The second
        // tick runs that start, and the third finds nothing left.
        m_aManager.VTick(2000);
        Assert.Equal(new[] { "bg" }, m_ltRun);
        m_aManager.VTick(2000);
        Assert.Equal(new[] { "bg", "start" }, m_ltRun);
        m_aManager.VTick(2000);
        Assert.Equal(2, m_ltRun.Count);
    }

    [Fact]
    public void AbortDropsOneOrAllQueuedOfATypeAndTriggerRunsAtOnce()
    {
        m_aManager.VAddListener(OnStart, HotFixCommandType.CmdType_StartGame);
        for (int i = 0; i < 3; i++)
            m_aManager.VQueueCommand(new Cmd_StartGame());
        // Passing false drops just one of the three queued starts, and the next tick runs the
        // remaining two together, so queued commands do not wait one tick each.
        Assert.True(m_aManager.VAbortCommand(HotFixCommandType.CmdType_StartGame, false));
        m_aManager.VTick(2000);
        Assert.Equal(2, m_ltRun.Count);
        for (int i = 0; i < 3; i++)
            m_aManager.VQueueCommand(new Cmd_StartGame());
        // Passing true drops all three, so the following tick runs nothing and the count stays at
        // 2.
        Assert.True(m_aManager.VAbortCommand(HotFixCommandType.CmdType_StartGame, true));
        m_aManager.VTick(2000);
        Assert.Equal(2, m_ltRun.Count);
        // VTriggerCommand runs the listener at once, without a tick, and returns true; for a type
        // with no listener it returns false.
        Assert.True(m_aManager.VTriggerCommand(new Cmd_StartGame()));
        Assert.Equal(3, m_ltRun.Count);
        Assert.False(m_aManager.VTriggerCommand(new Cmd_OpenSound()));
    }
}

public class DelayEventTests : World
{
    [Fact]
    public void DelayEventsFireOnceAfterTheirTimeAndCanBeRemoved()
    {
        var aBase = new HotFixBase();
        var ltFired = new List<object>();
        System.Action<object> aFirst = o => ltFired.Add(o);
        // Delay 0.1 with ticks of 0.05: after two ticks the total is 0.1 and nothing has fired
        // yet; the event fires on the third tick, at 0.15, and never again after that.
        aBase.AddDelayTimeEvent(aFirst, 0.1f, "a");
        aBase.Tick(0.05f);
        Assert.Empty(ltFired);
        aBase.Tick(0.05f);
        Assert.Empty(ltFired);
        aBase.Tick(0.05f);
        Assert.Equal(new object[] { "a" }, ltFired);
        aBase.Tick(1f);
        Assert.Single(ltFired);

        // Zero delay does not mean immediate: the outer event adds the inner one when it fires,
        // and the inner's "late" only appears after the third zero-length tick.
        aBase.AddDelayTimeEvent(o => aBase.AddDelayTimeEvent(p => ltFired.Add(p), 0f, "late"), 0f);
        aBase.Tick(0f);
        aBase.Tick(0f);
        Assert.Single(ltFired);
        aBase.Tick(0f);
        Assert.Equal("late", ltFired[1]);

        aBase.AddDelayTimeEvent(Kept, 0f, "kept");
        aBase.AddDelayTimeEvent(aFirst, 0f, "gone");
        // Removal goes by the callback's method name, so the event using aFirst is dropped while
        // Kept, a different method, still fires; the list keeps only its two earlier entries.
        aBase.DelOneDelayTimeEvent(aFirst.Method.Name);
        aBase.Tick(1f);
        aBase.Tick(1f);
        Assert.Equal(2, ltFired.Count);
        Assert.Equal("kept", m_strKept);
    }

    /// <summary>
    /// Kept is a static method passed as a delegate, so it records its argument in this static
    /// field.
    /// </summary>
    private static string m_strKept;
    private static void Kept(object o) { m_strKept = (string)o; }
}
