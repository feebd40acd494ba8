/*
 * Rolls a ten-draw treasure chest when the window opens, applies the results to the save data,
 * then lists them. OnUIOpen builds a pool of talents from the player's unlocked skills, grouped by
 * quality, and draws each slot as a hero or a talent. It keeps only the best talent drawn for each
 * skill and talent type, installs it where it beats the equipped one, and pays talent dust for the
 * rest. DevInit then spawns one row per draw, and filling a hero row grants that hero. lt and map
 * hold the current roll and are cleared on each open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PGMsg;
using UnityEngine.EventSystems;

namespace HotFix
{
    /// <summary>
    /// One chest draw. m_eType says which fields apply: nHeroSN for heroes, and the skill, talent,
    /// step, bUp and nOldTalentSN fields for talents.
    /// </summary>
    public class BaoxiangItemData
    {
        public T_BaoXiangItemType m_eType;
        // 随机到的英雄
        public int nHeroSN;
        // 随机到的技能
        public int nSkillSN;
        // 技能的天赋
        public int nTalentSN;
        // 技能天赋的阶级
        public int nStep;
        // 是否要置换
        public bool bUp;
        // 置换天赋
        public int nOldTalentSN;
    }
    public class HotFixBaoxiangUILogic : HotFixUIBase
    {

        public HotFixLobbyUILogic_2 m_aHotFixLobbyUILogic;

        /// <summary>
        /// Every kept draw in roll order, heroes and talents alike. Talent draws whose step size is
        /// zero are not added.
        /// </summary>
        private List<BaoxiangItemData> lt = new List<BaoxiangItemData>();

        /// <summary>
        /// Maps skill SN to talent type (nType) to the single best talent draw for that slot, as
        /// chosen by CompareBaoxiangTalentData. Only these winners can become bUp.
        /// </summary>
        private Dictionary<int, Dictionary<int, BaoxiangItemData>> map = new Dictionary<int, Dictionary<int, BaoxiangItemData>>();


        public Button m_abutton;
        public Text m_Text;
        public Transform m_Content;


        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_Text = Find("Text").GetComponent<Text>();
            m_Content = Find("BG").GetComponent<Transform>();
            m_abutton = Find("Button").GetComponent<Button>();
            // The button only closes the window, because the rewards were already applied in
            // OnUIOpen.
            m_abutton.onClick.AddListener(OnBackEvent);
        }

        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = Singleton<UIManager>.Instance.GetUIPath("baoxingui");
        }
        protected override void AddListener()
        {
            base.AddListener();


        }
        protected override void RemoveListener()
        {
            base.RemoveListener();
        }
        private void OnStartGameEvent()
        {
            Debug.Log("一键替换");
            m_aHotFixLobbyUILogic.StartGameEvent();
            Close();
        }
        private void OnBackEvent()
        {
            Close();
        }
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            Singleton<TaskManager>.Instance.CheckKaiBao();
            Singleton<TaskManager>.Instance.CheckLeiJiKaiBao();
            var ltSkillTemp = GetCurAllDesignTalentData();
            lt.Clear();
            map.Clear();
            // 十次随机
            for (int i = 0; i < 10; i++)
            {
                // RandomFun returns a weighted pick from the configured chest weights. A result of
                // 4 is treated as a hero, and any other result is cast to T_Quality to choose a
                // talent quality.
                int nW = MyTools.RandomFun(Singleton<GameRunTimeData>.Instance.m_aConfigData.m_aBaoXiangW.ltBaoXiangW);
                BaoxiangItemData m_aData = new BaoxiangItemData();
                if (nW == 4)//抽到英雄
                {
                    m_aData.m_eType = T_BaoXiangItemType.E_Hero;
                    int nHeroCount = Singleton<GameRunTimeData>.Instance.m_ltRandomHeroData.Count;
                    int nIndex = UnityEngine.Random.Range(0, nHeroCount);
                    m_aData.nHeroSN = Singleton<GameRunTimeData>.Instance.m_ltRandomHeroData[nIndex];
                    lt.Add(m_aData);
                }
                else
                {
                    // 天赋随机; a quality with no unlocked talent gives nothing
                    if (!ltSkillTemp.TryGetValue((T_Quality)nW, out var ltTemp))
                        continue;
                    // ltTemp always has at least one entry, because GetCurAllDesignTalentData only
                    // creates a list when adding to it.
                    int nTalentIndex = UnityEngine.Random.Range(0, ltTemp.Count);
                    // 随机到的天赋
                    DesignTalentData aDesignDataTalentDataTemp = ltTemp[nTalentIndex];
                    m_aData.m_eType = T_BaoXiangItemType.E_SkillTalent;
                    m_aData.nSkillSN = Singleton<GameRunTimeData>.Instance.GetOneSkillByTalent(aDesignDataTalentDataTemp.m_nSN);
                    m_aData.nTalentSN = aDesignDataTalentDataTemp.m_nSN;
                    // Only the last entries of ltStep, ltMaxValue and ltMinValue size the step
                    // range.
                    float nDev = aDesignDataTalentDataTemp.ltStep[aDesignDataTalentDataTemp.ltStep.Count - 1];
                    if (MyTools.IsZero(nDev))
                    {
                        // A zero step size would divide by zero, so the draw is logged and
                        // dropped. It is not added to lt, pays no dust, and still uses up one of
                        // the ten draws.
                        MyLog.LogError("错误的天赋颗粒度", aDesignDataTalentDataTemp.m_nSN);
                    }
                    else
                    {
                        // This is the number of steps between min and max. For example, max 10,
                        // min 0 and step 2 give 5.
                        float fStepCount = (aDesignDataTalentDataTemp.ltMaxValue[aDesignDataTalentDataTemp.ltMaxValue.Count - 1] - aDesignDataTalentDataTemp.ltMinValue[aDesignDataTalentDataTemp.ltMinValue.Count - 1]) / nDev;
                        // 负数没有意义
                        int nMaxStep = (int)System.Math.Abs(fStepCount);
                        // Integer Random.Range excludes its upper bound, so the + 1 makes nMaxStep
                        // itself reachable: with 5 steps, nStep is 0 to 5. The int cast truncates
                        // first, so 4.8 steps gives 0 to 4.
                        int nStep = UnityEngine.Random.Range(0, nMaxStep + 1);
                        m_aData.nStep = nStep;
                        lt.Add(m_aData);
                        // 比较
                        // 缓存
                        if (!map.ContainsKey(m_aData.nSkillSN))
                        {
                            map.Add(m_aData.nSkillSN, new Dictionary<int, BaoxiangItemData>());
                        }
                        var map2 = map[m_aData.nSkillSN];
                        // The first draw for a skill and talent type fills the slot, and later
                        // draws compete with it. Only the winner stays in map2; a loser stays in
                        // lt with bUp false and is later turned into dust.
                        if (!map2.ContainsKey(aDesignDataTalentDataTemp.nType))
                        {
                            map2.Add(aDesignDataTalentDataTemp.nType, m_aData);
                        }
                        else
                        {
                            BaoxiangItemData m_aDataTemp = CompareBaoxiangTalentData(map2[aDesignDataTalentDataTemp.nType], m_aData);
                            map2[aDesignDataTalentDataTemp.nType] = m_aDataTemp;
                        }
                    }
                }
            }
            // 判定替换
            // 相同的 天赋判断
            foreach (var nSkillSNKey in map.Keys)
            {
                var map2 = map[nSkillSNKey];
                // 对所有拥有的天赋按部位类型即map2的key进行检测，检查玩家原有的天赋中是否有相应部位的天赋
                foreach (var nMap2SNKey in map[nSkillSNKey].Keys)
                {
                    var map3 = map2[nMap2SNKey];
                    DesignTalentData aData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.E_Data_TalentData, map3.nTalentSN);
                    SubTalentData aPlayerData = Singleton<GameData>.Instance.GetOneTalentDataByType(map3.nSkillSN, aData.nType);
                    if (aPlayerData == null)//如果玩家没有在这个技能的这个位置上装上天赋，则改为可以装配将宝箱获得的天赋
                    {
                        map3.bUp = true;
                        // For an empty slot the draw is installed with 0 as the old talent SN.
                        // nOldTalentSN stays 0, which the dust pass reads as nothing replaced.
                        Singleton<GameData>.Instance.AddTalentToSkill(0, map3.nSkillSN, map3.nTalentSN, map3.nStep);
                    }
                    else//玩家在这个技能的这个位置上装上了天赋，则必须是白 蓝 紫 金的顺序才能装配，高阶的情况下再装配低级的天赋则会不替换天赋
                    {
                        var oldTalentData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.E_Data_TalentData, aPlayerData.nTalentSN);
                        // Quality order decides the upgrade. A talent of lower quality than the
                        // equipped one is never installed, whatever its step.
                        if (aData.eQuality > oldTalentData.eQuality)
                        {
                            map3.bUp = true;
                            map3.nOldTalentSN = aPlayerData.nTalentSN;
                            Singleton<GameData>.Instance.AddTalentToSkill(aPlayerData.nTalentSN, map3.nSkillSN, map3.nTalentSN, map3.nStep);
                        } else if(aData.eQuality == oldTalentData.eQuality)
                        {
                            // At equal quality the step must be strictly higher, so an equal step
                            // keeps the equipped talent.
                            if (map3.nStep > aPlayerData.nStep)
                            {
                                map3.bUp = true;
                                map3.nOldTalentSN = aPlayerData.nTalentSN;
                                Singleton<GameData>.Instance.AddTalentToSkill(aPlayerData.nTalentSN, map3.nSkillSN, map3.nTalentSN, map3.nStep);
                            }
                        }
                    }
                }
            }
            // 结算天赋分解值
            int nDustNum = 0;
            // Talent draws that were not installed pay dust for their own quality. Draws that
            // replaced an equipped talent pay for the replaced talent's quality, and draws that
            // filled an empty slot pay nothing. For example, a blue draw that lost its slot (20)
            // plus a gold draw that replaced a white talent (10) gives 30. Hero draws pay nothing.
            foreach (var m_aData in lt)
            {
                if (m_aData.m_eType == T_BaoXiangItemType.E_SkillTalent)
                {
                    int sn = m_aData.nTalentSN;
                    if (m_aData.bUp)
                    {
                        if (m_aData.nOldTalentSN == 0)
                        {
                            continue;
                        }
                        else
                        {
                            sn = m_aData.nOldTalentSN;
                        }
                    }

                    var itemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.E_Data_TalentData, sn);
                    switch (itemData.eQuality)
                    {
                        case T_Quality.E_White:
                            nDustNum += 10;
                            break;
                        case T_Quality.E_Blue:
                            nDustNum += 20;
                            break;
                        case T_Quality.E_Purple:
                            nDustNum += 30;
                            break;
                        case T_Quality.E_Gold:
                            nDustNum += 40;
                            break;
                    }
                }
            }
            Singleton<GameData>.Instance.AddTalentDust(nDustNum);
            // 显示
            DevInit(lt);
        }

        // 天赋比较
        private BaoxiangItemData CompareBaoxiangTalentData(BaoxiangItemData aFirst, BaoxiangItemData aSecond)
        {
            // Returns the better draw: higher quality wins, and at equal quality the higher step
            // wins. On a full tie the first draw is kept, so the earlier draw in the roll holds
            // the slot. Draws with mismatched talent types are logged, and the first is kept.
            var aFirstData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.E_Data_TalentData, aFirst.nTalentSN);
            var aSecondData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.E_Data_TalentData, aSecond.nTalentSN);
            if (aFirstData.nType != aSecondData.nType)
            {
                MyLog.LogError("错误的对比，天赋sn", aFirst.nTalentSN, aSecond.nTalentSN);
                return aFirst;
            }
            if (aFirstData.eQuality < aSecondData.eQuality)
            {
                return aSecond;
            }
            else if (aFirstData.eQuality > aSecondData.eQuality)
            {
                return aFirst;
            }
            else
            {
                if (aFirst.nStep < aSecond.nStep)
                {
                    return aSecond;
                }
                else
                {
                    return aFirst;
                }
            }
        }
        // 获取玩家当前解锁的天赋
        private Dictionary<T_Quality, List<DesignTalentData>> GetCurAllDesignTalentData()
        {
            // Groups by quality the design data of every talent of every skill in the save's
            // unlocked list. A skill SN listed twice would add its talents twice and so double
            // their chance.
            Dictionary<T_Quality, List<DesignTalentData>> aDetalTemp = new Dictionary<T_Quality, List<DesignTalentData>>();

            foreach (var talentLvSN in Singleton<GameData>.Instance.m_aSaveData.ltUnLoackSkillLv)
            {


                foreach (var talentSn in Singleton<GameRunTimeData>.Instance.GetOneSkillAllTalent(talentLvSN.nSN))
                {
                    DesignTalentData aDesignDataTalentData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.E_Data_TalentData, talentSn);
                    // A talent SN with no design entry is logged with its skill and left out of
                    // the pool.
                    if (aDesignDataTalentData == null)
                    {
                        MyLog.LogError("技能配置了天赋，天赋SN：", talentSn, "技能sn", talentLvSN.nSN);
                        continue;
                    }
                    if (!aDetalTemp.ContainsKey(aDesignDataTalentData.eQuality))
                    {
                        aDetalTemp.Add(aDesignDataTalentData.eQuality, new List<DesignTalentData>());
                    }
                    aDetalTemp[aDesignDataTalentData.eQuality].Add(aDesignDataTalentData);
                }
            }
            return aDetalTemp;
        }




        /// <summary>
        /// Prefab paths for talent rows and hero rows, loaded through ResouceLoadManager in
        /// DevInit.
        /// </summary>
        private string strTalentPath = "Assets/Art/pgbundle/UI/package_baoxiang/BXTianfu.prefab";
        private string strHeroPath = "Assets/Art/pgbundle/UI/package_baoxiang/BXHero.prefab";
        // 初始化
        public void DevInit(List<BaoxiangItemData> lt)
        {
            // Becomes true if any talent row was installed (bUp), and then chooses the button
            // label.
            bool bKeng = false;
            // Rows from an earlier open are destroyed first, so the content area shows only the
            // current roll.
            foreach (var aTalentCom in ltBaoxiangTalentCom)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aTalentCom.m_aObj);
            }
            ltBaoxiangTalentCom.Clear();
            foreach (var aHeroCom in ltBaoxiangHeroCom)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aHeroCom.m_aObj);
            }
            ltBaoxiangHeroCom.Clear();
            for (int i = 0; i < lt.Count; i++)
            {
                if (lt[i].m_eType == T_BaoXiangItemType.E_SkillTalent)
                {
                    GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(strTalentPath);
                    aObj.transform.SetParent(m_Content, false);
                    var aBaoxiangCom = new HotFixBaoxiangTalentCom(aObj.transform);
                    ltBaoxiangTalentCom.Add(aBaoxiangCom);
                    // The non-short-circuit | runs every row's SetData, even after bKeng is
                    // already true.
                    bKeng = bKeng | aBaoxiangCom.SetData(lt[i].nSkillSN, lt[i].nTalentSN, lt[i].nStep, lt[i].bUp);
                    
                }
                else
                {
                    GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(strHeroPath);
                    aObj.transform.SetParent(m_Content, false);
                    var aBaoxiangCom = new HotFixBaoxiangHeroCom(aObj.transform);
                    ltBaoxiangHeroCom.Add(aBaoxiangCom);
                    // Filling a hero row also grants that hero, or its conversion item if the hero
                    // is already owned.
                    aBaoxiangCom.SetData(lt[i].nHeroSN);
                }
            }

            if (bKeng)
            {
                m_Text.text = "一键替换";
            }
            else
            {
                m_Text.text = "确定";
            }


        }
        /// <summary>
        /// Live row components, kept so the next DevInit can destroy their objects.
        /// </summary>
        private List<HotFixBaoxiangTalentCom> ltBaoxiangTalentCom = new List<HotFixBaoxiangTalentCom>();
        private List<HotFixBaoxiangHeroCom> ltBaoxiangHeroCom = new List<HotFixBaoxiangHeroCom>();
        public void OnClickBtn()
        {
            OnBackEvent();
        }
    }
}
