// Stand-in for the game's main program (GameHost): the frame hooks, logging, singletons, the host's
// command queue, the UI manager and the resource loader that the hot-fix layer calls. No rendering:
// prefabs are blank placeholder objects (UnityEngine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the frame hooks as static delegates and builds singletons lazily on first access.
/// CommandManager adds every triggered command to its history, even one with no listeners, in which
/// case it returns false. It runs a copy of the listener list, and VTick empties a snapshot of the
/// queue, so commands queued while that runs wait for the next tick. Message boxes, loaded prefabs
/// and scroll cells are placeholder objects. Pressing a box's OK button destroys the box before its
/// callback runs. RefillCells destroys the old cells, then makes one cell for each entry from the
/// offset, stopping at whichever is smaller of totalCount and the data length.
/// </summary>
public static class Main
{
    public static Action OnUpdate;
    public static Action OnLateUpdate;
    public static Action OnFixedUpdate;
    public static Action OnApplicationQuitAction;
}

public static class MyLog
{
    public static void Log(string strMsg) { Console.WriteLine(strMsg); }
    public static void LogError(params object[] arrMsg) { Console.WriteLine("ERROR " + string.Join(" ", arrMsg)); }
}

public class Singleton<T> where T : new()
{
    private static T m_aInstance;
    public static T Instance
    {
        get
        {
            if (m_aInstance == null)
                m_aInstance = new T();
            return m_aInstance;
        }
    }
}

public class MonoBehaviourInstance<T> where T : MonoBehaviour
{
    private static T m_aInstance;
    public static T instance
    {
        get
        {
            if (m_aInstance == null)
                m_aInstance = new GameObject(typeof(T).Name).AddComponent<T>();
            return m_aInstance;
        }
    }
}

public class IEnumeratorTool : MonoBehaviour { }

/// <summary>Notch adapter of the host; a blank screen has no notch.</summary>
public class Checkliuhai : MonoBehaviour
{
    public void InitView() { }
}

public static class TweenPlayer
{
    public static readonly List<GameObject> ltPlayed = new List<GameObject>();
    public static void PlayTween(GameObject aObj) { ltPlayed.Add(aObj); }
}

public interface IEngineCommandData
{
    CommandType GetCommandType();
}

public enum CommandType
{
    CmdType_ShowGuideUi,
    CmdType_ChangeToFightScene,
    CmdType_ChangeScene,
    CmdType_TiaoLou,
    CmdType_PauseGame,
}

public class Cmd_ChangeToFightScene : IEngineCommandData
{
    public bool bFightScene;
    public string strSceneName;
    public CommandType GetCommandType() { return CommandType.CmdType_ChangeToFightScene; }
}

public class Cmd_ChangeScene : IEngineCommandData
{
    public CommandType GetCommandType() { return CommandType.CmdType_ChangeScene; }
}

public class Cmd_TiaoLou : IEngineCommandData
{
    public CommandType GetCommandType() { return CommandType.CmdType_TiaoLou; }
}

public class Cmd_PauseGame : IEngineCommandData
{
    public int nPause;
    public CommandType GetCommandType() { return CommandType.CmdType_PauseGame; }
}

/// <summary>The host's command bus: listeners by command type, a queue run by the host each frame.</summary>
public class CommandManager
{
    private readonly Dictionary<CommandType, List<Action<IEngineCommandData>>> m_mapListener = new Dictionary<CommandType, List<Action<IEngineCommandData>>>();
    private readonly List<IEngineCommandData> m_ltQueue = new List<IEngineCommandData>();
    /// <summary>Every command the host was given, in order.</summary>
    public readonly List<IEngineCommandData> ltHistory = new List<IEngineCommandData>();

    public void VAddListener(Action<IEngineCommandData> aHandler, CommandType eType)
    {
        if (!m_mapListener.TryGetValue(eType, out var lt))
            m_mapListener[eType] = lt = new List<Action<IEngineCommandData>>();
        if (!lt.Contains(aHandler))
            lt.Add(aHandler);
    }

    public void VRemoveListener(Action<IEngineCommandData> aHandler, CommandType eType)
    {
        if (m_mapListener.TryGetValue(eType, out var lt))
            lt.Remove(aHandler);
    }

    public bool VTriggerCommand(IEngineCommandData aCmd)
    {
        ltHistory.Add(aCmd);
        if (!m_mapListener.TryGetValue(aCmd.GetCommandType(), out var lt))
            return false;
        foreach (var aHandler in lt.ToArray())
            aHandler(aCmd);
        return true;
    }

    public void VQueueCommand(IEngineCommandData aCmd) { m_ltQueue.Add(aCmd); }

    /// <summary>Runs the commands queued before this call (the host calls it once a frame).</summary>
    public void VTick()
    {
        var lt = m_ltQueue.ToArray();
        m_ltQueue.Clear();
        foreach (var aCmd in lt)
            VTriggerCommand(aCmd);
    }
}

/// <summary>The host's UI services: the hidden-window parent, message boxes, sprites and window paths.</summary>
public class UIManager
{
    public Transform m_aHideParent = GameObject.FindGameObjectWithTag("Hide").transform;
    private readonly Dictionary<string, string> m_mapUIPath = new Dictionary<string, string>
    {
        { "baoxingui", "Assets/Art/pgbundle/package_ui/BaoXiangUI.prefab" },
        { "ChallengeUI", "Assets/Art/pgbundle/package_ui/ChallengeUI.prefab" },
        { "CommoneReward", "Assets/Art/pgbundle/package_ui/CommoneRewardUI.prefab" },
    };

    public string GetUIPath(string strKey) { return m_mapUIPath[strKey]; }

    /// <summary>Shows a message box: a placeholder window under the UI root whose OK button runs the callback and closes it.</summary>
    public void OpenMessageBoxOne(string strMsg, Action aOnOk = null) { OpenMessageBox(strMsg, aOnOk); }

    public void OpenMessageBoxTwo(string strMsg, Action aOnOk = null) { OpenMessageBox(strMsg, aOnOk); }

    private void OpenMessageBox(string strMsg, Action aOnOk)
    {
        Transform aParent = GameObject.FindGameObjectWithTag("UIRoot").transform.Find("MsgBoxParent");
        GameObject aBox = GameObject.CreatePlaceholder("MessageBox", aParent);
        aBox.transform.Find("Text").GetComponent<Text>().text = strMsg;
        Button aOk = aBox.transform.Find("OK").GetComponent<Button>();
        aOk.onClick.AddListener(() =>
        {
            UnityEngine.Object.Destroy(aBox);
            aOnOk?.Invoke();
        });
        Console.WriteLine("[message] " + strMsg);
    }

    /// <summary>"atlasPath:spriteName" gives a blank sprite of that name.</summary>
    public Sprite SetSpriteFromSpriteAtlas(string strPath)
    {
        return new Sprite { name = strPath.Substring(strPath.IndexOf(':') + 1) };
    }
}

/// <summary>Loads prefabs as blank placeholder objects named after the prefab file.</summary>
public class ResouceLoadManager : Singleton<ResouceLoadManager>
{
    public GameObject LoadObj(string strPath, Transform aParent = null)
    {
        if (strPath == null)
            return null;
        return GameObject.CreatePlaceholder(Path.GetFileNameWithoutExtension(strPath), aParent);
    }

    public T LoadNoInstance<T>(string strPath) where T : UnityEngine.Object, new()
    {
        return new T { name = Path.GetFileNameWithoutExtension(strPath) };
    }

    public void DestroyObj(Transform aObj)
    {
        if (aObj != null)
            UnityEngine.Object.Destroy(aObj.gameObject);
    }

    public void ClearSpawn() { }
}

/// <summary>The host's scrolling list: one placeholder cell per entry under its Content child (no pooling).</summary>
public class LoopScrollRect : MonoBehaviour
{
    public int totalCount;
    public Action<GameObject> OnAddNewItemEvent;
    public Action<Transform> OnDelItemEvent;
    public Action<bool> OnBeginDragEvent;
    public UnityEngine.Events.UnityEvent<Vector2> onValueChanged = new UnityEngine.Events.UnityEvent<Vector2>();
    public int nScrolledTo;
    private object[] m_arrData = new object[0];
    private Action<Transform, object, int> m_aFill;
    private readonly List<Transform> m_ltCells = new List<Transform>();
    private static int m_nCellId;

    public void SetObjectsToFill(object[] arrData, Action<Transform, object, int> aFill)
    {
        m_arrData = arrData;
        m_aFill = aFill;
    }

    public void RefillCells(int nOffset = 0)
    {
        foreach (Transform aCell in m_ltCells)
        {
            OnDelItemEvent?.Invoke(aCell);
            UnityEngine.Object.Destroy(aCell.gameObject);
        }
        m_ltCells.Clear();
        Transform aContent = transform.Find("Content");
        for (int i = Math.Max(0, nOffset); i < totalCount && i < m_arrData.Length; i++)
        {
            GameObject aCell = GameObject.CreatePlaceholder("Cell" + (++m_nCellId), aContent);
            m_ltCells.Add(aCell.transform);
            OnAddNewItemEvent?.Invoke(aCell);
            m_aFill?.Invoke(aCell.transform, m_arrData[i], i);
        }
        nScrolledTo = Math.Max(0, nOffset);
    }

    public void RefreshCells()
    {
        for (int i = 0; i < m_ltCells.Count; i++)
            m_aFill?.Invoke(m_ltCells[i], m_arrData[nScrolledTo + i], nScrolledTo + i);
    }

    public void SrollToCell(int nIndex, float fSpeed) { nScrolledTo = nIndex; }
}

/// <summary>Localized strings from the design data (the key itself when missing).</summary>
public static class Localization
{
    public static string Get(string strKey)
    {
        return Singleton<GameRunTimeData>.Instance.m_mapLocalization.TryGetValue(strKey, out string s) ? s : strKey;
    }
}

public class EngineFactory
{
    public static readonly PrefabPool EnemyPool = new PrefabPool();
}

public class PrefabPool
{
    public void DestroyAllPrefabPool() { }
}

public class PackageLoader
{
    public static readonly PackageLoader Instance = new PackageLoader();
    public void ReleaseBundleExStand() { }
}

public class MapManager
{
    public void Release() { }
}

namespace PGMsg { public class MsgHead { } }
namespace PGJson { public class JsonHead { } }
namespace HotFixPB { public class PBHead { } }
