// Stand-in for the game's main program (GameHost): the design-data and save-data classes and the
// enums the hot-fix layer names. Where the hot-fix code names one value in several ways, each name
// is declared and names for the same thing share one value.
using System.Collections.Generic;

public enum T_DesignData
{
    Task = 1,
    HERO = 2, E_PlayerPawnData = 2,
    E_Design_Talent = 3, E_TalentConfig = 3, TalentData = 3, E_Data_TalentData = 3,
    DesignData_DriftingBottle = 4, DriftingBottle = 4, E_DesignDriftingBottleData = 4,
    E_ChuangGuanLv = 5,
    Item = 6, E_ItemData = 6, E_ItemConfig = 6, E_Data_Item = 6, E_DesignItemData = 6,
    E_DesignEnemyPawnData = 7,
    DesignSkillData = 8, E_SkillConfig = 8, E_DesignSkillCardData = 8,
    E_Buff = 9,
    E_DesignTempleData = 10,
}

/// <summary>Four quality tiers, lowest first.</summary>
public enum T_Quality
{
    E_Quality_Pu = 0, White = 0, GENERAL = 0, E_White = 0, XiYou = 0,
    E_Quality_Xi = 1, Green = 1, RARE = 1, E_Blue = 1, ShiShi = 1,
    E_Quality_Shi = 2, Blue = 2, EPIC = 2, E_Purple = 2, ChuanShuo = 2,
    E_Quality_Chuan = 3, Purple = 3, LEGEND = 3, E_Gold = 3, ShenHua = 3,
}

public enum T_Random_SkillType { None = 0, ShangHai, AddEnergy, Summon, All, Skill1, Skill2, Skill3, Default, Max }

/// <summary>Hero stats; the two naming sets share values.</summary>
public enum T_BaseCharacterAttribute
{
    HP = 0, BCA_Hp = 0,
    ATT_POWER = 1, BCA_DamageValue = 1,
    BAO_JI_PERCENT = 2, BCA_Crit = 2,
    BAO_SHANG_PERCENT = 3, BCA_CritValue = 3,
    ATTACK_SPEED = 4, BCA_AttackSpeed = 4,
    ATT_SPEED = 5, BCA_MoveSpeed = 5,
    RESTORE = 6, BCA_MaxMp = 6,
    REN_CLOSE = 7, BCA_RecoverMp = 7,
}

public enum T_CopeSceneType
{
    E_LOGIN_SCENE, CopeSceneType_Lobby, E_CopeSceneType_WuJin, DesignScene_Boss, DesignScene_DaLuanDou, DesignScene_JiFengBoss,
    BreakSkill, PrestigeArenaFight, THIEVESTOWER, E_CT_WeaponCope, E_CT_SkinCope, E_CT_PropCope, E_CT_BossCope,
}

public enum T_FactorDataType { SelectSkill = 0, E_FAT_CheckPlayer_Skill = 0, Other = 1 }
public enum T_TaskType { HeroStarUpCount, HeroLevelUpCount, SkillLevelUpCount, SoloCount, RecordCount, TollgateCount, TodayOpenBoxCount }
public enum ChallengeCopeType { Wuqi, Pifa, Zhuangshiwu, Boss }
public enum CommonItemType { Item }
public enum T_Globe_Event { Rank_1000 }
public enum SceneManagerType { s_officetower_1, s_hospital_1, s_prisondungeon_1, s_cemetery }
public enum T_BossCopeSceneType { None }
public enum T_ItemType { None }

public class KeyValue
{
    public int m_nKey;
    public float m_nValue;
}

public class DesignDataBase
{
    public int m_nSN;
}

public class SkillData : DesignDataBase
{
    public string m_strSkillName;
    public string SkillIconPath;
    public float m_fCD;
    public int m_nMagicCost;
    public T_Quality m_eQuality;
    public List<T_Random_SkillType> ltRandom_SkillType = new List<T_Random_SkillType>();
    public int nSoltMaxNum;
    public string strDescribe;
    public string strShortDescribe;
    public List<int> ltTalentSN = new List<int>();
}

public class ItemData : DesignDataBase
{
    public string m_strItemName;
    public string IconPath;
    public string strDescribe;
    public string strDouBiDescribe;
    public T_Quality m_eQuality;
    public bool bMeterial;
}

public class BuffDataBase : DesignDataBase
{
    public string m_strBuffName;
}

public class BuffDataRealBase : BuffDataBase
{
    public string IconPath;
}

public class DesignEnemyPawnData : DesignDataBase
{
    public string m_strItemName;
}

public class HeroUpItem
{
    public List<KeyValue> ltNeedItem = new List<KeyValue>();
}

public class HeroTalentData
{
    public List<KeyValue> ltAttribute = new List<KeyValue>();
    public string strTalentDes;
}

public class DesignPlayerPawnData : DesignDataBase
{
    public string m_strItemName;
    public string m_aStrIcon;
    public string ltStory;
    public List<HeroUpItem> ltUpItem = new List<HeroUpItem>();
    public List<HeroTalentData> ltHeroTalentData = new List<HeroTalentData>();
    public KeyValue aChangeItem = new KeyValue();
    public float m_nMoveSpeed, m_nAttackSpeed, m_nMaxAttack, m_nMaxHp, m_nMaxMp, m_nRevertMp, m_nCrit, m_nCritValue;
}

public class DesignTalentData : DesignDataBase
{
    public int nType;
    public T_Quality eQuality;
    public string strShowName;
    public string strDescribe;
    public List<float> ltStep = new List<float>();
    public List<float> ltMaxValue = new List<float>();
    public List<float> ltMinValue = new List<float>();
}

public class DesignTaskData : DesignDataBase
{
    public string name;
    public T_TaskType eTaskType;
    public int nFinishCondition_Count;
    public int nRandomRewardSN;
    public int nTaskAfterSN;
    public int nHeroSN;
    public bool bMain;
    public List<int> ltSkillSN = new List<int>();
}

public class DesignTempleData : DesignDataBase
{
    public string strName, strIconPath, strDescribe, strCondition;
    public List<int> ltDivineCoinNum = new List<int>();
    public int nUnLockWorldLv;
}

public class DesignWordLvData : DesignDataBase
{
    public int nMaxExp, nHeroMaxLv, nSkillMaxLv, nChuangGuanMaxLv, nDaLuanDouMaxLv;
    public List<int> ltItemSN = new List<int>(), ltItemNum = new List<int>(), ltSkillCardSN = new List<int>(), ltSkillCardNum = new List<int>();
    public List<float> ltValue = new List<float>();
    public List<T_BaseCharacterAttribute> ltType = new List<T_BaseCharacterAttribute>();
}

public class DesignChuangguanLvData : DesignDataBase
{
    public int nMainLv, nLv;
    public List<int> ltItemSN = new List<int>(), ltItemNum = new List<int>(), ltSkillSN = new List<int>(), ltSkillNum = new List<int>();
    public List<int> unLockSkill = new List<int>(), ltRandomUnLockSkillSN = new List<int>(), unLockLowSpBuff = new List<int>(), unLockHSpBuff = new List<int>(), ltGuaiWuSN = new List<int>();
    public List<string> ltModularStr;
    public float fSkillP, fCaiLiaoP;
    public int nCaiLiaoNum;
}

public class DesignDriftingBottleData : DesignDataBase
{
    public int nTime;
    public string sPath;
    public int nDriftingBottleRewardSN;
}

public class DesignItemDrop : DesignDataBase
{
    public int nMainLv, nLv;
    public int nCountSkill, m_nskill1, m_nskill2;
    public int nCountLowLvItem, m_nskilllowlvitem1, m_nskilllowlvitem2;
    public int nCountHigLvItem, m_nskillhiglvitem1, m_nskillhiglvitem2;
    public int nCountGold, m_ngolditem1, m_ngolditem2;
}

public class DesignRewardData : DesignDataBase
{
    /// <summary>Each entry: m_nKey = item or skill SN, m_nValue = count; ltWeight picks one entry per roll.</summary>
    public List<KeyValue> ltReward = new List<KeyValue>();
    public int nRollNum;
}

/// <summary>A playable scene of the design data (the element of ltWujingCopeSceneData and PublicConst.m_aCurCopeScene).</summary>
public class CopeSceneData : DesignDataBase
{
    public string m_strSceneName;
    public T_CopeSceneType m_eCopeSceneType;
}

public class BreakSkillUpItem
{
    public List<KeyValue> ltNeedItem = new List<KeyValue>();
}

public class BreakSkillUpData
{
    public int nWorldExp;
    public string m_sSkillBreakTypeName;
    public float m_fSkillBreakUpValue;
    public T_BaseCharacterAttribute ltAddBaseCharacterAttribute;
    public float m_fAddBaseCharacterAttribute;
    public int nSolt;
}

public class SkillBreak : DesignDataBase
{
    public T_Random_SkillType m_eRandom_SkillType;
    public List<BreakSkillUpData> ltUpData = new List<BreakSkillUpData>();
}

public class ShowHeroAttributeData
{
    public T_BaseCharacterAttribute eType;
    public string sName;
    public string sIconPath;
    public bool bValue;
}

public class BaoXiangW
{
    public List<float> ltBaoXiangW = new List<float>();
}

public class ConfigData
{
    public float fItemDropStepW;
    public BaoXiangW m_aBaoXiangW = new BaoXiangW();
    public List<float> ltDriftingBottleDropw = new List<float>();
    public int nNeedFinishTaskNum;
}

public class ConfigSkillHeroData
{
    public List<int> NeedBreakSkillLv = new List<int>();
    public List<KeyValue> ltQua1PuTongSkillLvUpCardNumAndGold = new List<KeyValue>();
    public List<KeyValue> ltQua1XiYouSkillLvUpCardNumAndGold = new List<KeyValue>();
    public List<KeyValue> ltQua1ShiShiSkillLvUpCardNumAndGold = new List<KeyValue>();
    public List<KeyValue> ltQua1ChuanShuoSkillLvUpCardNumAndGold = new List<KeyValue>();
    public List<BreakSkillUpItem> _LtBreakSkill1 = new List<BreakSkillUpItem>();
    public List<BreakSkillUpItem> _LtBreakSkill2 = new List<BreakSkillUpItem>();
    public List<BreakSkillUpItem> _LtBreakSkill3 = new List<BreakSkillUpItem>();
    public List<BreakSkillUpItem> _LtBreakSkill4 = new List<BreakSkillUpItem>();
    /// <summary>Unlocked talent slots by break level.</summary>
    public List<int> ltSoltNumByBreakLv = new List<int>();
}

// Save data.
public class ItemSaveData
{
    public int nSN;
    public int nNum;
    public bool bNew;
}

public class HeroSaveData
{
    public int nSN;
    public int nLv;
}

public class SubTalentData
{
    public int nTalentSN;
    public int nStep;
}

public class SkillSaveData
{
    public int nSN;
    public int nLv;
    public int nNum;
    public int nBreakLv;
    public int nSoltNum;
    public bool bNew;
    public List<SubTalentData> ltTalent = new List<SubTalentData>();
}

public class WorldSaveData
{
    public int nLv;
    public int nExp;
    public bool bBaoXiangReceive;
}

public class ChuangguanLvSaveData
{
    public int nMainLv;
    public int nLv;
}

public class DLCSceneSaveData
{
    public int m_nNewUnLockSN;
}

public class DriftingBottleSaveData
{
    public int m_nOnlySn;
    public int m_nItemSN;
    public long m_tOverTime;
}

public class TempleSaveData
{
    public int nSN;
    public int nLv;
    public bool bUnLock;
    public bool bFullLv;
}

public class TaskSaveData
{
    public int m_nSN;
    public int m_nCurCount;
    public bool bFinish;
    public bool bReceive;
}

public class SaveRunTimeData
{
    public int m_nSceneSN;
    public int m_nCurCopeSceneIndex;
}

public class PlayerSaveData
{
    public long nOpenId, nPid;
    public int nGoldNum, nDiamondNum, nShenBiNum, nTalentDust;
    public int nSelectHeroSN;
    public int nCurSkillGroup;
    public List<List<int>> ltSkillGroup = new List<List<int>>();
    public bool bMainTaskInit, bOpenBG = true, bOpenSound = true, bShake = true, bMeiRiBaoXiangReceive;
    public string strLastDay = "";
    public List<ItemSaveData> m_ltItemSaveData = new List<ItemSaveData>();
    public List<HeroSaveData> ltHeroSaveData = new List<HeroSaveData>();
    public List<SkillSaveData> ltUnLoackSkillLv = new List<SkillSaveData>();
    public List<int> ltRandomSkill = new List<int>();
    public WorldSaveData m_aWorldSaveData = new WorldSaveData { nLv = 1 };
    public List<WorldSaveData> m_ltWorldSaveData = new List<WorldSaveData>();
    public ChuangguanLvSaveData m_aChuangguanLv = new ChuangguanLvSaveData { nMainLv = 1, nLv = 1 };
    public ChuangguanLvSaveData m_aChuangguanOldLv = new ChuangguanLvSaveData { nMainLv = 1, nLv = 1 };
    public ChuangguanLvSaveData m_aChuangguanMaxLv = new ChuangguanLvSaveData { nMainLv = 1, nLv = 1 };
    public List<int> ltChuangguanReward = new List<int>();
    public DLCSceneSaveData m_aDLCSceneSaveData = new DLCSceneSaveData();
    public List<DriftingBottleSaveData> m_ltDriftingBottleSaveData = new List<DriftingBottleSaveData>();
    public List<TempleSaveData> ltTempleSaveData = new List<TempleSaveData>();
    public List<TaskSaveData> ltTodayTask = new List<TaskSaveData>();
    public List<TaskSaveData> ltMainTask = new List<TaskSaveData>();
}

// Fight-time data of the host's player (filled from the design data for the selected hero and skills).
public class RunTime_Talent
{
    public int nTalent;
}

public class BaseSkill
{
    public SkillData m_aSkillData;
    public List<RunTime_Talent> m_ltRunTime_Talent = new List<RunTime_Talent>();
}

public class SpecialBuffData : DesignDataBase
{
    public string m_strBuffName;
    public T_Quality m_eQuality;
}

public class BaseData
{
    public float CurHP, CurAttack, CurMP, CurCrit, CurCritValue, CurAttackSpeed, CurMoveSpeed, CurRevertHPSpeed, CurRevertMPSpeed, CurSuckBlood;
    public List<SpecialBuffData> m_ltAllSpecialBuffData = new List<SpecialBuffData>();
}

public class PlayerControlCom
{
    public BaseData m_aPlayerData = new BaseData();
    public List<BaseSkill> m_ltSkill = new List<BaseSkill>();
}

public class PetData { }

// Challenges.
public class FactorData
{
    public T_FactorDataType m_eFactorDataType;
    public List<int> ltSN = new List<int>();
}

public class ChallengeFactor
{
    public string strShowName;
    public FactorData m_aFactorData;
}

public class ChallengeFinishCondition
{
    public string strShowName;
    public ChallengeCopeType m_eChallengeCopeType;
}

public class ChallengeData
{
    public int nID;
    public int nW;
    public bool m_bFinish;
    public int nRewardSN;
    public ChallengeFactor m_aPlus;
    public ChallengeFactor m_aSub;
    public ChallengeFinishCondition m_aFinishCondition;
}

public static class CommObjectAttrbuteConfig { }
