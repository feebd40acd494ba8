// Stand-in for the game's main program (GameHost): the player's save and the plain operations on it
// that the hot-fix layer calls (store, look up, add, subtract, count). Costs come from the design tables.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

public class GameData : Singleton<GameData>
{
    public static string SaveFilePath = Path.Combine(AppContext.BaseDirectory, "save.json");
    public PlayerSaveData m_aSaveData;
    public SaveRunTimeData m_aSaveRunTimeData = new SaveRunTimeData();
    public int ServerId { get; set; }
    public int Server_group { get; set; }

    /// <summary>The host's run-time save of an unfinished fight, beside save.json; written by the host's fight.</summary>
    public static string RunTimeFilePath { get { return Path.Combine(Path.GetDirectoryName(SaveFilePath), "runtime.json"); } }

    public GameData()
    {
        // The host keeps the player's saves between runs; a new player starts from the design data's starting save.
        m_aSaveData = JsonMapper.ToObject<PlayerSaveData>(File.Exists(SaveFilePath) ? File.ReadAllText(SaveFilePath)
            : JsonMapper.ToJson(Singleton<GameRunTimeData>.Instance.m_aDesign.NewSave));
        if (File.Exists(RunTimeFilePath))
            m_aSaveRunTimeData = JsonMapper.ToObject<SaveRunTimeData>(File.ReadAllText(RunTimeFilePath));
    }

    public int GoldNum { get { return m_aSaveData.nGoldNum; } }
    public int DiamondNum { get { return m_aSaveData.nDiamondNum; } }
    public int SelectHeroSN { get { return m_aSaveData.nSelectHeroSN; } set { m_aSaveData.nSelectHeroSN = value; } }
    public int CurSelectSkillGroupIndxe { get { return m_aSaveData.nCurSkillGroup; } set { m_aSaveData.nCurSkillGroup = value; } }
    public bool OpenBG { get { return m_aSaveData.bOpenBG; } set { m_aSaveData.bOpenBG = value; } }
    public long GetOpenId() { return m_aSaveData.nOpenId; }
    public void SetOpenId(long nOpenId) { m_aSaveData.nOpenId = nOpenId; }
    public long GetPId() { return m_aSaveData.nPid; }
    public void SetPId(long nPid) { m_aSaveData.nPid = nPid; }

    public void SavePlayerData(bool bForce) { File.WriteAllText(SaveFilePath, JsonMapper.ToJson(m_aSaveData)); }

    public bool HasRunTimeData() { return m_aSaveRunTimeData.m_nSceneSN != 0; }
    public void SetNewUnLockDLC(int nSN) { m_aSaveData.m_aDLCSceneSaveData.m_nNewUnLockSN = nSN; }

    /// <summary>On a new day the daily tasks and the daily chest start again.</summary>
    public void CheckOtherDay(DateTime dtNow)
    {
        string strDay = dtNow.ToString("yyyy-MM-dd");
        if (m_aSaveData.strLastDay == strDay)
            return;
        m_aSaveData.strLastDay = strDay;
        m_aSaveData.bMeiRiBaoXiangReceive = false;
        m_aSaveData.ltTodayTask.Clear();
        foreach (var aTask in Singleton<GameRunTimeData>.Instance.m_aDesign.Task)
            if (!aTask.bMain)
                m_aSaveData.ltTodayTask.Add(new TaskSaveData { m_nSN = aTask.m_nSN });
    }

    // Gold and currencies.
    public void SubGoldNum(int nNum) { m_aSaveData.nGoldNum -= nNum; }
    public void SubShenBiNum(int nNum) { m_aSaveData.nShenBiNum -= nNum; }
    public void AddTalentDust(int nNum) { m_aSaveData.nTalentDust += nNum; }

    // Items.
    public ItemSaveData GetItemSaveData(int nSN) { return m_aSaveData.m_ltItemSaveData.Find(a => a.nSN == nSN); }

    public void AddItem(int nSN, int nNum)
    {
        var a = GetItemSaveData(nSN);
        if (a == null)
            m_aSaveData.m_ltItemSaveData.Add(new ItemSaveData { nSN = nSN, nNum = nNum, bNew = true });
        else
            a.nNum += nNum;
    }

    public void SubItem(int nSN, int nNum)
    {
        var a = GetItemSaveData(nSN);
        if (a != null)
            a.nNum -= nNum;
    }

    public void UpdateCommoneItem(CommonItemType eType, int nSN, int nNum)
    {
        var a = GetItemSaveData(nSN);
        if (a == null)
            m_aSaveData.m_ltItemSaveData.Add(new ItemSaveData { nSN = nSN, nNum = nNum, bNew = true });
        else
            a.nNum = nNum;
    }

    public List<ItemSaveData> SortItemSaveData()
    {
        var lt = m_aSaveData.m_ltItemSaveData.FindAll(a => a.nNum > 0);
        lt.Sort((a, b) => a.nSN.CompareTo(b.nSN));
        return lt;
    }

    public void SetItemSaveDataNotNewByItemSN(int nSN)
    {
        var a = GetItemSaveData(nSN);
        if (a != null)
            a.bNew = false;
    }

    // Heroes.
    public HeroSaveData GetHeroBySN(int nSN) { return m_aSaveData.ltHeroSaveData.Find(a => a.nSN == nSN); }
    public bool HaveHero(int nSN) { return GetHeroBySN(nSN) != null; }
    public void AddHero(int nSN) { InitHero(nSN, 1); }

    public void InitHero(int nSN, int nLv)
    {
        var a = GetHeroBySN(nSN);
        if (a == null)
            m_aSaveData.ltHeroSaveData.Add(new HeroSaveData { nSN = nSN, nLv = nLv });
        else
            a.nLv = nLv;
    }

    public void AddHeroLvUp(int nSN, int nAddLv) { GetHeroBySN(nSN).nLv += nAddLv; }

    /// <summary>Owned heroes whose next level's gold and fragments are held.</summary>
    public int GetCanUpHeroNum()
    {
        int nCount = 0;
        foreach (var aHero in m_aSaveData.ltHeroSaveData)
        {
            var aDesign = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[aHero.nSN];
            if (aHero.nLv > aDesign.ltUpItem.Count)
                continue;
            var ltNeed = aDesign.ltUpItem[aHero.nLv - 1].ltNeedItem;
            var aItem = GetItemSaveData(ltNeed[1].m_nKey);
            if (GoldNum >= ltNeed[0].m_nValue && aItem != null && aItem.nNum >= ltNeed[1].m_nValue)
                nCount++;
        }
        return nCount;
    }

    // Skills.
    public SkillSaveData GetSkillSaveData(int nSN) { return m_aSaveData.ltUnLoackSkillLv.Find(a => a.nSN == nSN); }
    public bool HasSkillUnLock(int nSN) { var a = GetSkillSaveData(nSN); return a != null && a.nLv > 0; }
    public int GetSkillLvBySN(int nSN) { var a = GetSkillSaveData(nSN); return a == null ? 0 : a.nLv; }
    public int GetSkillCardNumBySN(int nSN) { var a = GetSkillSaveData(nSN); return a == null ? 0 : a.nNum; }
    public int GetSkillBreakLvBySN(int nSN) { var a = GetSkillSaveData(nSN); return a == null ? 0 : a.nBreakLv; }

    public void AddSkillByNet(int nSN, int nLv, int nNum, int nBreakLv, int nSoltNum)
    {
        UpdateSkillData(nSN, nLv, nNum, nBreakLv, nSoltNum, false, new List<KeyValue>());
    }

    /// <summary>Stores a skill as sent; the talents (key = talent SN, value = step) replace the old ones when given.</summary>
    public void UpdateSkillData(int nSN, int nLv, int nNum, int nBreakLv, int nSoltNum, bool bNew, List<KeyValue> ltTalent)
    {
        var a = GetSkillSaveData(nSN);
        if (a == null)
            m_aSaveData.ltUnLoackSkillLv.Add(a = new SkillSaveData { nSN = nSN });
        a.nLv = nLv;
        a.nNum = nNum;
        a.nBreakLv = nBreakLv;
        a.nSoltNum = nSoltNum;
        a.bNew = bNew;
        if (ltTalent != null)
            a.ltTalent = ltTalent.ConvertAll(k => new SubTalentData { nTalentSN = k.m_nKey, nStep = (int)k.m_nValue });
    }

    public void AddSkillCardNum(int nSN, int nNum)
    {
        var a = GetSkillSaveData(nSN);
        if (a == null)
            m_aSaveData.ltUnLoackSkillLv.Add(a = new SkillSaveData { nSN = nSN });
        a.nNum += nNum;
    }

    public void SubSkillCardNumBySn(int nSN, int nNum) { GetSkillSaveData(nSN).nNum -= nNum; }

    /// <summary>Raises the skill one level above nCurLv.</summary>
    public void AddSkillLvUp(int nSN, int nCurLv) { GetSkillSaveData(nSN).nLv = nCurLv + 1; }

    public void AddSkillBreakLvBySn(int nSN) { GetSkillSaveData(nSN).nBreakLv++; }

    public void AddRandomSkill(List<int> ltSN) { m_aSaveData.ltRandomSkill.AddRange(ltSN.FindAll(n => !m_aSaveData.ltRandomSkill.Contains(n))); }

    /// <summary>[0] gold, [1] cards for the next level of a skill at nLv of that quality.</summary>
    public List<float> GetSkillUpNeedGoldAndCardByLvAndQua(int nLv, T_Quality eQuality)
    {
        var aConfig = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData;
        var lt = eQuality == T_Quality.E_Quality_Pu ? aConfig.ltQua1PuTongSkillLvUpCardNumAndGold
            : eQuality == T_Quality.E_Quality_Xi ? aConfig.ltQua1XiYouSkillLvUpCardNumAndGold
            : eQuality == T_Quality.E_Quality_Shi ? aConfig.ltQua1ShiShiSkillLvUpCardNumAndGold
            : aConfig.ltQua1ChuanShuoSkillLvUpCardNumAndGold;
        var a = lt[Math.Max(0, Math.Min(nLv, lt.Count) - 1)];
        return new List<float> { a.m_nValue, a.m_nKey };
    }

    /// <summary>Unlocked skills whose next level's gold and cards are held.</summary>
    public int GetCanUpSkillNum()
    {
        int nCount = 0;
        foreach (var a in m_aSaveData.ltUnLoackSkillLv)
        {
            var aSkill = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(a.nSN);
            if (a.nLv <= 0 || aSkill == null)
                continue;
            var ltNeed = GetSkillUpNeedGoldAndCardByLvAndQua(a.nLv, aSkill.m_eQuality);
            if (GoldNum >= ltNeed[0] && a.nNum >= ltNeed[1])
                nCount++;
        }
        return nCount;
    }

    public List<int> GetCurSelectSkill()
    {
        while (m_aSaveData.ltSkillGroup.Count <= m_aSaveData.nCurSkillGroup)
            m_aSaveData.ltSkillGroup.Add(new List<int> { 0, 0, 0, 0 });
        return m_aSaveData.ltSkillGroup[m_aSaveData.nCurSkillGroup];
    }

    public void AddSkillGroup(int nIndex, List<int> ltSkillSN)
    {
        while (m_aSaveData.ltSkillGroup.Count <= nIndex)
            m_aSaveData.ltSkillGroup.Add(new List<int> { 0, 0, 0, 0 });
        var lt = new List<int>(ltSkillSN);
        while (lt.Count < 4)
            lt.Add(0);
        m_aSaveData.ltSkillGroup[nIndex] = lt;
    }

    // Talents.
    public List<SubTalentData> GetTalentDataBySkillSN(int nSkillSN) { return GetSkillSaveData(nSkillSN)?.ltTalent; }

    public SubTalentData GetOneTalentDataByType(int nSkillSN, int nType)
    {
        var lt = GetTalentDataBySkillSN(nSkillSN);
        return lt?.Find(a => Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.TalentData, a.nTalentSN)?.nType == nType);
    }

    /// <summary>Puts a talent on a skill in place of nOldTalentSN (0: none).</summary>
    public void AddTalentToSkill(int nOldTalentSN, int nSkillSN, int nTalentSN, int nStep)
    {
        var a = GetSkillSaveData(nSkillSN);
        if (a == null)
            m_aSaveData.ltUnLoackSkillLv.Add(a = new SkillSaveData { nSN = nSkillSN });
        if (nOldTalentSN != 0)
            a.ltTalent.RemoveAll(t => t.nTalentSN == nOldTalentSN);
        a.ltTalent.Add(new SubTalentData { nTalentSN = nTalentSN, nStep = nStep });
    }

    /// <summary>Unlocked talent slots of a skill at that break level (capped by the skill's slots).</summary>
    public int GetCurrentSoltNumBySN_AND_BreakLv(int nSkillSN, int nBreakLv)
    {
        var lt = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltSoltNumByBreakLv;
        int nNum = lt.Count == 0 ? 0 : lt[Math.Min(nBreakLv, lt.Count - 1)];
        var aSkill = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSkillSN);
        return aSkill == null ? nNum : Math.Min(nNum, aSkill.nSoltMaxNum);
    }

    // World level.
    public void InitWorldSaveData()
    {
        m_aSaveData.m_ltWorldSaveData.Clear();
        foreach (var a in Singleton<GameRunTimeData>.Instance.m_aDesign.WorldLv)
            m_aSaveData.m_ltWorldSaveData.Add(new WorldSaveData { nLv = a.m_nSN });
    }

    public void SetBaoXiangReceiveByWorldLv(int nLv) { m_aSaveData.m_ltWorldSaveData[nLv - 1].bBaoXiangReceive = true; }

    /// <summary>Adds world exp; each full bar moves to the next world level while there is one.</summary>
    public void AddWorldExp(int nExp)
    {
        var aWorld = m_aSaveData.m_aWorldSaveData;
        aWorld.nExp += nExp;
        var aData = Singleton<GameRunTimeData>.Instance;
        while (aData.GetDesignWordLvDataByLv(aWorld.nLv + 1) != null && aWorld.nExp >= aData.GetDesignWordLvDataByLv(aWorld.nLv).nMaxExp)
        {
            aWorld.nExp -= aData.GetDesignWordLvDataByLv(aWorld.nLv).nMaxExp;
            aWorld.nLv++;
        }
    }

    // Stages.
    public void InitChuangguangData(int nMaxMainLv, int nMaxLv, int nMainLv, int nLv, List<int> ltReward)
    {
        m_aSaveData.m_aChuangguanMaxLv = new ChuangguanLvSaveData { nMainLv = nMaxMainLv, nLv = nMaxLv };
        m_aSaveData.m_aChuangguanOldLv = m_aSaveData.m_aChuangguanLv;
        m_aSaveData.m_aChuangguanLv = new ChuangguanLvSaveData { nMainLv = nMainLv, nLv = nLv };
        m_aSaveData.ltChuangguanReward = new List<int>(ltReward);
    }

    public void InitChuangGuanRewardSaveData() { m_aSaveData.ltChuangguanReward.Clear(); }

    // Temples.
    public void InitTempleSaveData()
    {
        m_aSaveData.ltTempleSaveData.Clear();
        foreach (var a in Singleton<GameRunTimeData>.Instance.m_aDesign.Temple)
            m_aSaveData.ltTempleSaveData.Add(new TempleSaveData { nSN = a.m_nSN, nLv = 1 });
    }

    public TempleSaveData GetTempleSaveDataBySN(int nSN) { return m_aSaveData.ltTempleSaveData.Find(a => a.nSN == nSN); }

    /// <summary>One level up; the last price of the temple is its full level.</summary>
    public void AddShenTingLvBySN(int nSN)
    {
        var a = GetTempleSaveDataBySN(nSN);
        a.nLv++;
        a.bFullLv = a.nLv >= Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTempleData>(T_DesignData.E_DesignTempleData, nSN).ltDivineCoinNum.Count;
    }

    // Tasks.
    public List<TaskSaveData> GetAllTodayTaskData() { return m_aSaveData.ltTodayTask; }
    public DesignTaskData GetTaskDesignDataBySN(int nSN) { return Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskData>(T_DesignData.Task, nSN); }
    public int GetTaskEverydaySucceedNum() { return m_aSaveData.ltTodayTask.FindAll(a => a.bFinish && !a.bReceive).Count; }
    public int GetTaskMainSucceedNum() { return m_aSaveData.ltMainTask.FindAll(a => a.bFinish && !a.bReceive).Count; }
    public void SetMeiRiBaoXiangReceive() { m_aSaveData.bMeiRiBaoXiangReceive = true; }

    // Drifting bottles.
    public void AddDriftingBottleItem(int nOnlySn, int nItemSN, DateTime dtOverTime)
    {
        m_aSaveData.m_ltDriftingBottleSaveData.Add(new DriftingBottleSaveData { m_nOnlySn = nOnlySn, m_nItemSN = nItemSN, m_tOverTime = dtOverTime.ToBinary() });
    }

    public void SubDriftingBottleItem(int nOnlySn) { m_aSaveData.m_ltDriftingBottleSaveData.RemoveAll(a => a.m_nOnlySn == nOnlySn); }
}
