// Stand-in for the game's main program (GameHost): PublicConst, MyTools and the managers the hot-fix
// layer calls, doing the plain thing their names say on GameData's save and the design tables.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Time constants are in ticks, for example TwoHour is 2 × 36,000,000,000. The helpers and managers
/// read the design tables from GameRunTimeData and read or change the save in GameData.
/// GetBeijingTime adds eight hours to this machine's UTC clock and always sets bNet to true.
/// RandomFun subtracts each weight from a roll in the range 0 to the total; with weights [1, 3], a
/// roll below 1 gives index 0 and any other roll gives 1. A hero's stats start from its design
/// values, and the talents of its first nLv levels are added on top. The task counters work on the
/// save's task lists. A task is marked finished once its count reaches the design count, and after
/// that it is skipped. PlayerManager builds its PlayerControlCom on first access from the selected
/// hero's stats and skills. Release drops it, so the next access builds it again.
/// </summary>
public static class PublicConst
{
    public const long OneHour = TimeSpan.TicksPerHour;
    public const long TwoHour = 2 * TimeSpan.TicksPerHour;
    public const long ThreeHour = 3 * TimeSpan.TicksPerHour;
    public const long SixHour = 6 * TimeSpan.TicksPerHour;
    public const long TwelveHour = 12 * TimeSpan.TicksPerHour;
    public const long TwentyOneHour = 21 * TimeSpan.TicksPerHour;
    public static bool bUseNet = true;
    public static bool bTiaolou, bShowAD, bHasRunTimeData, bSaveBed, bSaveCurBed, bShowLoading;
    public static float fDeltaTime;
    /// <summary>The hot-fix layer's current logic type (a hot-fix enum, which the host keeps untyped).</summary>
    public static Enum m_eCurLogicSceneType;
    public static T_CopeSceneType m_eCurSceneType;
    public static CopeSceneData m_aCurCopeScene;
    public static int m_nCurCopeSceneIndex;
    public static int GouFeiSkillSN = 1001;
    public static int MeiRiBaoXiangRewardSN = 9001;
    public static string AllTypePath = "Assets/Art/pgbundle/package_skillui/SkillType.spriteatlas:All";
    public static string TongYongTypePath = "Assets/Art/pgbundle/package_skillui/SkillType.spriteatlas:TongYong";
    public static string DanDaoTypePath = "Assets/Art/pgbundle/package_skillui/SkillType.spriteatlas:DanDao";
    public static string ZhaoHuanTypePath = "Assets/Art/pgbundle/package_skillui/SkillType.spriteatlas:ZhaoHuan";
    public static string NengLiangTypePath = "Assets/Art/pgbundle/package_skillui/SkillType.spriteatlas:NengLiang";
    public static Dictionary<SceneManagerType, int> mapRandomRoomCount = new Dictionary<SceneManagerType, int>();
}

public static class MyTools
{
    private static readonly System.Random m_aRandom = new System.Random();
    private static int m_nGeneralID;

    public static int TickCount() { return Environment.TickCount; }

    public static Transform FindChildByName(Transform aRoot, string strName) { return Transform.Search(aRoot, strName); }

    public static string GetMd5ByBytes(byte[] arr)
    {
        StringBuilder sb = new StringBuilder();
        foreach (byte b in MD5.HashData(arr))
            sb.Append(b.ToString("x2"));
        return sb.ToString();
    }

    /// <summary>The time in Beijing, from this machine's clock (there is no time server).</summary>
    public static DateTime GetBeijingTime(ref bool bNet)
    {
        bNet = true;
        return DateTime.UtcNow.AddHours(8);
    }

    public static DateTime dtLastShopRefresh;
    public static void RefershShopData(DateTime dtNow, bool bForce) { dtLastShopRefresh = dtNow; }

    public static bool IsLoopCopeData(T_CopeSceneType eType) { return eType == T_CopeSceneType.THIEVESTOWER; }

    public static float Lerp(float a, float b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }

    public static bool IsZero(float f) { return Math.Abs(f) < 1e-6f; }

    public static int GetSaveGeneralID() { return ++m_nGeneralID + Environment.TickCount % 100000 * 1000; }

    public static string GetNumString(int nNum) { return nNum >= 10000 ? (nNum / 1000f).ToString("0.#") + "K" : nNum.ToString(); }

    /// <summary>Index picked at random in proportion to the weights.</summary>
    public static int RandomFun(List<float> ltWeight)
    {
        float fAll = 0;
        foreach (float f in ltWeight)
            fAll += f;
        double d = m_aRandom.NextDouble() * fAll;
        for (int i = 0; i < ltWeight.Count; i++)
        {
            d -= ltWeight[i];
            if (d < 0)
                return i;
        }
        return ltWeight.Count - 1;
    }

    /// <summary>Rolls a reward: nRollNum entries picked at random from the reward's list, summed by SN.</summary>
    public static Dictionary<int, int> GetRandomRewareData(int nRewardSN)
    {
        var map = new Dictionary<int, int>();
        var aReward = Singleton<GameRunTimeData>.Instance.m_aDesign.Reward.Find(a => a.m_nSN == nRewardSN);
        if (aReward == null || aReward.ltReward.Count == 0)
            return map;
        for (int i = 0; i < Math.Max(1, aReward.nRollNum); i++)
        {
            var a = aReward.ltReward[m_aRandom.Next(aReward.ltReward.Count)];
            map[a.m_nKey] = (map.TryGetValue(a.m_nKey, out int n) ? n : 0) + (int)a.m_nValue;
        }
        return map;
    }

    public static string GetSkillDescribe(SkillData aSkill, int nLv) { return string.Format(aSkill.strDescribe ?? "", nLv); }
    public static string GetSkillShortDescribe(SkillData aSkill, int nLv) { return string.Format(aSkill.strShortDescribe ?? "", nLv); }
    public static string GetTalentDescribe(DesignTalentData aTalent) { return aTalent.strDescribe; }
    public static int GetSkillFullLv(int nSkillSN) { return Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1PuTongSkillLvUpCardNumAndGold.Count + 1; }

    public static ShowHeroAttributeData GetShowHeroAttributeDataByType(T_BaseCharacterAttribute eType)
    {
        return Singleton<GameRunTimeData>.Instance.m_aDesign.ShowHeroAttribute.Find(a => a.eType == eType);
    }

    public static string GetCharacterBreakAttribute(T_BaseCharacterAttribute eType)
    {
        return GetShowHeroAttributeDataByType(eType)?.sName ?? eType.ToString();
    }

    /// <summary>The hero's stats at its level: design values plus the talents of every level reached.</summary>
    public static Dictionary<T_BaseCharacterAttribute, float> GetHeroAttributeFinalResultByHeroSN(int nHeroSN)
    {
        var aHero = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[nHeroSN];
        var map = new Dictionary<T_BaseCharacterAttribute, float>
        {
            { T_BaseCharacterAttribute.BCA_Hp, aHero.m_nMaxHp },
            { T_BaseCharacterAttribute.BCA_DamageValue, aHero.m_nMaxAttack },
            { T_BaseCharacterAttribute.BCA_Crit, aHero.m_nCrit },
            { T_BaseCharacterAttribute.BCA_CritValue, aHero.m_nCritValue },
            { T_BaseCharacterAttribute.BCA_AttackSpeed, aHero.m_nAttackSpeed },
            { T_BaseCharacterAttribute.BCA_MoveSpeed, aHero.m_nMoveSpeed },
            { T_BaseCharacterAttribute.BCA_MaxMp, aHero.m_nMaxMp },
            { T_BaseCharacterAttribute.BCA_RecoverMp, aHero.m_nRevertMp },
        };
        var aSave = Singleton<GameData>.Instance.GetHeroBySN(nHeroSN);
        for (int i = 0; aSave != null && i < aSave.nLv && i < aHero.ltHeroTalentData.Count; i++)
            foreach (var a in aHero.ltHeroTalentData[i].ltAttribute)
                map[(T_BaseCharacterAttribute)a.m_nKey] += a.m_nValue;
        return map;
    }
}

public class TaskManager
{
    private static DesignTaskData Design(int nSN) { return Singleton<GameData>.Instance.GetTaskDesignDataBySN(nSN); }
    private static List<TaskSaveData> Today { get { return Singleton<GameData>.Instance.m_aSaveData.ltTodayTask; } }
    private static List<TaskSaveData> MainTask { get { return Singleton<GameData>.Instance.m_aSaveData.ltMainTask; } }

    /// <summary>The main tasks start with the first main task of the design data.</summary>
    public void InitTaskMainData()
    {
        MainTask.Clear();
        var aFirst = Singleton<GameRunTimeData>.Instance.m_aDesign.Task.Find(a => a.bMain);
        if (aFirst != null)
            MainTask.Add(new TaskSaveData { m_nSN = aFirst.m_nSN });
        Singleton<GameData>.Instance.m_aSaveData.bMainTaskInit = true;
    }

    public void AddTaskMainData(int nSN)
    {
        if (MainTask.Find(a => a.m_nSN == nSN) == null)
            MainTask.Add(new TaskSaveData { m_nSN = nSN });
    }

    /// <summary>Unclaimed finished tasks first, then unfinished, then claimed; by SN within each.</summary>
    private static List<TaskSaveData> Sort(List<TaskSaveData> lt)
    {
        var ltSorted = new List<TaskSaveData>(lt);
        Func<TaskSaveData, int> rank = a => a.bReceive ? 2 : a.bFinish ? 0 : 1;
        ltSorted.Sort((a, b) => rank(a) != rank(b) ? rank(a).CompareTo(rank(b)) : a.m_nSN.CompareTo(b.m_nSN));
        return ltSorted;
    }

    public List<TaskSaveData> SortTaskTodayData() { return Sort(Today); }
    public List<TaskSaveData> SortTaskMainData() { return Sort(MainTask); }
    public bool ShowOrNot(int nSN) { return Design(nSN) != null; }
    public bool WhetherTheConditionsAreMet(int nSN) { return Design(nSN) != null; }

    public void SetTaskReceive(int nSN, bool bMain)
    {
        var a = (bMain ? MainTask : Today).Find(t => t.m_nSN == nSN);
        if (a != null)
            a.bReceive = true;
    }

    /// <summary>Counts one chest opening for the tasks of that type.</summary>
    private static void Count(T_TaskType eType, bool bMain)
    {
        foreach (var a in bMain ? MainTask : Today)
        {
            var aDesign = Design(a.m_nSN);
            if (aDesign == null || aDesign.eTaskType != eType || a.bFinish)
                continue;
            a.m_nCurCount++;
            a.bFinish = a.m_nCurCount >= aDesign.nFinishCondition_Count;
        }
    }

    public void CheckKaiBao() { Count(T_TaskType.TodayOpenBoxCount, false); }
    public void CheckLeiJiKaiBao() { Count(T_TaskType.TodayOpenBoxCount, true); }
}

public class TempleManager
{
    /// <summary>Unlocks the temples whose design world level the player has reached.</summary>
    public void CheckAndUnlockAllCanUnlockTemple()
    {
        var aGameData = Singleton<GameData>.Instance;
        foreach (var a in aGameData.m_aSaveData.ltTempleSaveData)
        {
            var aDesign = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTempleData>(T_DesignData.E_DesignTempleData, a.nSN);
            if (aDesign != null && aGameData.m_aSaveData.m_aWorldSaveData.nLv >= aDesign.nUnLockWorldLv)
                a.bUnLock = true;
        }
    }
}

public class ChallengeDataManager
{
    public List<ChallengeData> m_ltChallengeData = new List<ChallengeData>();
    public ChallengeData m_aCurChallengeData;
    private HashSet<int> m_setTakenID = new HashSet<int>();

    /// <summary>The challenges of the design data (those not taken yet).</summary>
    public void GetChallengeData()
    {
        m_ltChallengeData = Singleton<GameRunTimeData>.Instance.m_aDesign.Challenge.FindAll(a => !m_setTakenID.Contains(a.nID));
    }

    public void SetCurChallengeData(int nID) { m_aCurChallengeData = m_ltChallengeData.Find(a => a.nID == nID); }

    /// <summary>Grants the challenge's reward once and removes it from the list.</summary>
    public void GetChallengeReward(int nID)
    {
        var a = m_ltChallengeData.Find(c => c.nID == nID);
        if (a == null)
            return;
        var aRunTime = Singleton<GameRunTimeData>.Instance;
        foreach (var kv in MyTools.GetRandomRewareData(a.nRewardSN))
        {
            // A skill SN is granted as skill cards, an item SN as items.
            if (aRunTime.PlayerSkill.Exists(s => s.m_nSN == kv.Key))
                Singleton<GameData>.Instance.AddSkillCardNum(kv.Key, kv.Value);
            if (aRunTime.m_ltItemData.Exists(i => i.m_nSN == kv.Key))
                Singleton<GameData>.Instance.AddItem(kv.Key, kv.Value);
        }
        m_ltChallengeData.Remove(a);
        m_setTakenID.Add(nID);
    }

    private FactorData Factor(T_FactorDataType eType)
    {
        var a = m_aCurChallengeData;
        if (a?.m_aPlus?.m_aFactorData?.m_eFactorDataType == eType) return a.m_aPlus.m_aFactorData;
        if (a?.m_aSub?.m_aFactorData?.m_eFactorDataType == eType) return a.m_aSub.m_aFactorData;
        return null;
    }

    public bool HasFactorDataTypeKey(T_FactorDataType eType) { return Factor(eType) != null; }
    public FactorData GetCurFactorData(T_FactorDataType eType) { return Factor(eType); }
}

public class RandomEventManager
{
    public HashSet<T_Globe_Event> setEvent = new HashSet<T_Globe_Event>();
    public void GetGlobeEventData() { }
    public bool HasKey(T_Globe_Event eEvent) { return setEvent.Contains(eEvent); }
}

public class ChengJiuManager
{
    public void CheckLianxuDengLu() { }
    public void CheckLeijiDengLu() { }
}

/// <summary>The host's player in a fight, built from the design data for the selected hero and the fight's skills.</summary>
public class PlayerManager
{
    private PlayerControlCom m_aPlayerControlCom;

    public PlayerControlCom PlayerControlCom
    {
        get
        {
            if (m_aPlayerControlCom == null)
                m_aPlayerControlCom = Build();
            return m_aPlayerControlCom;
        }
    }

    private static PlayerControlCom Build()
    {
        var aCom = new PlayerControlCom();
        var aGameData = Singleton<GameData>.Instance;
        var aRunTime = Singleton<GameRunTimeData>.Instance;
        var map = MyTools.GetHeroAttributeFinalResultByHeroSN(aGameData.SelectHeroSN);
        var d = aCom.m_aPlayerData;
        d.CurHP = map[T_BaseCharacterAttribute.BCA_Hp];
        d.CurAttack = map[T_BaseCharacterAttribute.BCA_DamageValue];
        d.CurMP = map[T_BaseCharacterAttribute.BCA_MaxMp];
        d.CurCrit = map[T_BaseCharacterAttribute.BCA_Crit];
        d.CurCritValue = map[T_BaseCharacterAttribute.BCA_CritValue];
        d.CurAttackSpeed = map[T_BaseCharacterAttribute.BCA_AttackSpeed];
        d.CurMoveSpeed = map[T_BaseCharacterAttribute.BCA_MoveSpeed];
        d.CurRevertMPSpeed = map[T_BaseCharacterAttribute.BCA_RecoverMp];
        foreach (var aBuff in aRunTime.m_aDesign.Buff)
            d.m_ltAllSpecialBuffData.Add(new SpecialBuffData { m_nSN = aBuff.m_nSN, m_strBuffName = aBuff.m_strBuffName, m_eQuality = T_Quality.White });
        // Entry 0 is the hero's own attack; the fight's skills follow.
        aCom.m_ltSkill.Add(new BaseSkill());
        foreach (var aSkill in aRunTime.SelectPlayerSkill.Count > 0 ? aRunTime.SelectPlayerSkill : aGameData.GetCurSelectSkill().ConvertAll(aRunTime.GetSkillDataBySN))
        {
            if (aSkill == null)
                continue;
            var aBase = new BaseSkill { m_aSkillData = aSkill };
            foreach (var t in aGameData.GetTalentDataBySkillSN(aSkill.m_nSN) ?? new List<SubTalentData>())
                aBase.m_ltRunTime_Talent.Add(new RunTime_Talent { nTalent = t.nTalentSN });
            aCom.m_ltSkill.Add(aBase);
        }
        return aCom;
    }

    public float fTime;
    public void Tick(float fDeltaTime) { fTime += fDeltaTime; }
    public void Release() { m_aPlayerControlCom = null; }
}
