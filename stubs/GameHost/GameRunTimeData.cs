// Stand-in for the game's main program (GameHost): the run-time data that holds the design tables,
// read from the small data file data/design.json with LitJson.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

public class DesignFile
{
    public List<SkillData> Skill = new List<SkillData>();
    public List<ItemData> Item = new List<ItemData>();
    public List<BuffDataRealBase> Buff = new List<BuffDataRealBase>();
    public List<DesignEnemyPawnData> Enemy = new List<DesignEnemyPawnData>();
    public List<DesignPlayerPawnData> Hero = new List<DesignPlayerPawnData>();
    public List<DesignTalentData> Talent = new List<DesignTalentData>();
    public List<DesignTaskData> Task = new List<DesignTaskData>();
    public List<DesignTempleData> Temple = new List<DesignTempleData>();
    public List<DesignWordLvData> WorldLv = new List<DesignWordLvData>();
    public List<DesignChuangguanLvData> ChuangguanLv = new List<DesignChuangguanLvData>();
    public List<DesignDriftingBottleData> DriftingBottle = new List<DesignDriftingBottleData>();
    public List<DesignItemDrop> ItemDrop = new List<DesignItemDrop>();
    public List<DesignRewardData> Reward = new List<DesignRewardData>();
    public List<CopeSceneData> Scene = new List<CopeSceneData>();
    public List<SkillBreak> SkillBreak = new List<SkillBreak>();
    public List<ChallengeData> Challenge = new List<ChallengeData>();
    public List<ShowHeroAttributeData> ShowHeroAttribute = new List<ShowHeroAttributeData>();
    public ConfigData Config = new ConfigData();
    public ConfigSkillHeroData ConfigSkillHero = new ConfigSkillHeroData();
    public List<int> RandomHero = new List<int>();
    public List<string> Tips = new List<string>();
    public Dictionary<string, string> Localization = new Dictionary<string, string>();
    public PlayerSaveData NewSave = new PlayerSaveData();
}

public class GameRunTimeData : Singleton<GameRunTimeData>
{
    public static string DesignFilePath = Path.Combine(AppContext.BaseDirectory, "data", "design.json");

    public readonly DesignFile m_aDesign;
    private readonly Dictionary<T_DesignData, Dictionary<int, DesignDataBase>> m_mapTable = new Dictionary<T_DesignData, Dictionary<int, DesignDataBase>>();
    public Dictionary<int, DesignPlayerPawnData> m_aAllHeroData = new Dictionary<int, DesignPlayerPawnData>();
    public List<SkillData> PlayerSkill;
    public List<SkillData> SelectPlayerSkill = new List<SkillData>();
    public List<CopeSceneData> ltWujingCopeSceneData;
    public List<DesignChuangguanLvData> m_ltDesignChuangguanLvData;
    public List<ItemData> m_ltItemData;
    public List<ItemData> m_ltCaiLiaoItemData;
    public List<int> m_ltRandomHeroData;
    public ConfigData m_aConfigData;
    public ConfigSkillHeroData m_aConfigSkillHeroData;
    public Dictionary<string, string> m_mapLocalization;
    public List<int> ltUnLockScene = new List<int>();
    public List<float> ltSkillDropW, ltLowLvItemDropW, ltHigLvItemDropW, ltGoldDropW;
    private readonly Random m_aRandom = new Random();

    public GameRunTimeData()
    {
        m_aDesign = JsonMapper.ToObject<DesignFile>(File.ReadAllText(DesignFilePath));
        AddTable(T_DesignData.DesignSkillData, m_aDesign.Skill);
        AddTable(T_DesignData.Item, m_aDesign.Item);
        AddTable(T_DesignData.E_Buff, m_aDesign.Buff);
        AddTable(T_DesignData.E_DesignEnemyPawnData, m_aDesign.Enemy);
        AddTable(T_DesignData.HERO, m_aDesign.Hero);
        AddTable(T_DesignData.TalentData, m_aDesign.Talent);
        AddTable(T_DesignData.Task, m_aDesign.Task);
        AddTable(T_DesignData.E_DesignTempleData, m_aDesign.Temple);
        AddTable(T_DesignData.E_ChuangGuanLv, m_aDesign.ChuangguanLv);
        AddTable(T_DesignData.DriftingBottle, m_aDesign.DriftingBottle);
        foreach (var aHero in m_aDesign.Hero)
            m_aAllHeroData[aHero.m_nSN] = aHero;
        PlayerSkill = m_aDesign.Skill;
        ltWujingCopeSceneData = m_aDesign.Scene;
        m_ltDesignChuangguanLvData = m_aDesign.ChuangguanLv;
        m_ltItemData = m_aDesign.Item;
        m_ltCaiLiaoItemData = m_aDesign.Item.FindAll(a => a.bMeterial);
        m_ltRandomHeroData = m_aDesign.RandomHero;
        m_aConfigData = m_aDesign.Config;
        m_aConfigSkillHeroData = m_aDesign.ConfigSkillHero;
        m_mapLocalization = m_aDesign.Localization;
    }

    private void AddTable<T>(T_DesignData eTable, List<T> lt) where T : DesignDataBase
    {
        var map = new Dictionary<int, DesignDataBase>();
        foreach (T a in lt)
            map[a.m_nSN] = a;
        m_mapTable[eTable] = map;
    }

    /// <summary>The row of that SN in that table, or null.</summary>
    public T GetDesignDataBaseBySN<T>(T_DesignData eTable, int nSN) where T : class
    {
        if (m_mapTable.TryGetValue(eTable, out var map) && map.TryGetValue(nSN, out var a))
            return a as T;
        return null;
    }

    public Dictionary<int, DesignDataBase> GetLtDesignDataBaseByType(T_DesignData eTable) { return m_mapTable[eTable]; }

    public SkillData GetSkillDataBySN(int nSN) { return GetDesignDataBaseBySN<SkillData>(T_DesignData.DesignSkillData, nSN); }

    public SkillBreak GetSkillBreakDataBySN(int nSkillSN) { return m_aDesign.SkillBreak.Find(a => a.m_nSN == nSkillSN); }

    public DesignWordLvData GetDesignWordLvDataByLv(int nLv) { return m_aDesign.WorldLv.Find(a => a.m_nSN == nLv); }

    public DesignWordLvData GetCurDesignWordLv() { return GetDesignWordLvDataByLv(Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv); }

    public DesignItemDrop GetItemDropData(int nMainLv, int nLv) { return m_aDesign.ItemDrop.Find(a => a.nMainLv == nMainLv && a.nLv == nLv); }

    public void SetSceneItemDropData(List<float> ltSkill, List<float> ltLowLvItem, List<float> ltHigLvItem, List<float> ltGold)
    {
        ltSkillDropW = ltSkill;
        ltLowLvItemDropW = ltLowLvItem;
        ltHigLvItemDropW = ltHigLvItem;
        ltGoldDropW = ltGold;
    }

    public string GetTips() { return m_aDesign.Tips.Count == 0 ? "" : m_aDesign.Tips[m_aRandom.Next(m_aDesign.Tips.Count)]; }

    /// <summary>The skill that owns the talent (0 when none does).</summary>
    public int GetOneSkillByTalent(int nTalentSN)
    {
        var aSkill = m_aDesign.Skill.Find(a => a.ltTalentSN.Contains(nTalentSN));
        return aSkill == null ? 0 : aSkill.m_nSN;
    }

    public List<int> GetOneSkillAllTalent(int nSkillSN)
    {
        var aSkill = GetSkillDataBySN(nSkillSN);
        return aSkill == null ? new List<int>() : aSkill.ltTalentSN;
    }

    public void SetSelectPlayerSkill() { SelectPlayerSkill = new List<SkillData>(); }

    public void RefreshData() { }

    public void UnLockSceneData(List<int> ltSceneSN) { ltUnLockScene.AddRange(ltSceneSN); }
}
