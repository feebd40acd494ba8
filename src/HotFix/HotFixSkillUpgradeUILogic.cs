/*
 * Shows the break screen for one skill, identified by serial number, and performs the break when
 * the bottom button is clicked. SetData must be called with the serial number first. It stores
 * m_nSN, rebuilds the attribute rows from the skill's break data at its current break level, and
 * rebuilds the material rows from the requirement table chosen by m_eRandom_SkillType. The bottom
 * button re-reads the break data and level and picks the same table. It checks that the save data
 * holds every material, and only then subtracts the materials, grants world experience, raises the
 * break level, reports through CcccloseEvent and closes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixSkillUpgradeUILogic : HotFixUIBase
    {
        /// <summary>
        /// Invoked with true only from Break, after a successful break and just before the window
        /// closes.
        /// </summary>
        public Action<bool> CcccloseEvent;
        /// <summary>
        /// Serial number of the skill being shown; SetData sets it and the bottom button reads it
        /// again, so SetData must run before that button is clicked.
        /// </summary>
        public int m_nSN;
        
        /// <summary>
        /// Reloaded on each bottom-button click and then read by Break, which indexes ltUpData with
        /// the level captured here, before AddSkillBreakLvBySn raises it.
        /// </summary>
        public SkillBreak aSkillBreak;
        public int nBreakLv;
        public Button m_atop_ButtonBack; //Button
        public Text m_aJinbi_TextNumber; //RichText
        public GameObject m_aShuXing_Content; //GameObject
        public HotFixSkillBreakShuXing m_aHotFixSkillBreakShuXing;
        public GameObject m_aCaiLiao_Content; //GameObject
        public HotFixSkillBreakCaiLiao m_aHotFixSkillBreakCaiLiao;
        public Button m_abottom_tupo; //Button

        /// <summary>
        /// Binds the prefab's named children to the fields; the back button's listeners are cleared
        /// before adding, so running this again does not stack a second Close handler.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_atop_ButtonBack = Find("top_ButtonBack").GetComponent<Button>();
            m_atop_ButtonBack.onClick.RemoveAllListeners();
            m_atop_ButtonBack.onClick.AddListener(Ontop_ButtonBackClickEvent);
            m_aJinbi_TextNumber = Find("Jinbi_TextNumber").GetComponent<Text>();
            m_aShuXing_Content = Find("ShuXing_Content").gameObject;
            m_aCaiLiao_Content = Find("CaiLiao_Content").gameObject;
            m_abottom_tupo = Find("bottom_tupo").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_abottom_tupo, OnBottom_tupoClickEvent);
        }

        /// <summary>
        /// Chooses the requirement table by m_eRandom_SkillType, indexes it by the current break
        /// level, and breaks only if every material is present. Default, and any value without a
        /// case, does nothing. Example: a Skill2 skill at break level 1 uses
        /// _LtBreakSkill2[1].ltNeedItem.
        /// </summary>
        private void OnBottom_tupoClickEvent()
        {
            aSkillBreak = Singleton<GameRunTimeData>.Instance.GetSkillBreakDataBySN(m_nSN);
            nBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(m_nSN);

            switch (aSkillBreak.m_eRandom_SkillType)
            {
                case T_Random_SkillType.Skill1:
                    List<KeyValue> ltNeedItem1 = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData._LtBreakSkill1[nBreakLv].ltNeedItem;
                    if (CheckCaiLiaoNum(ltNeedItem1))
                    {
                        Break(ltNeedItem1);
                    }
                    break;
                case T_Random_SkillType.Skill2:
                    List<KeyValue> ltNeedItem2 = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData._LtBreakSkill2[nBreakLv].ltNeedItem;
                    if (CheckCaiLiaoNum(ltNeedItem2))
                    {
                        Break(ltNeedItem2);
                    }
                    break;
                case T_Random_SkillType.Skill3:
                    List<KeyValue> ltNeedItem3 = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData._LtBreakSkill3[nBreakLv].ltNeedItem;
                    if (CheckCaiLiaoNum(ltNeedItem3))
                    {
                        Break(ltNeedItem3);
                    }
                    break;
                case T_Random_SkillType.Default:
                    break;
                // The Max value reads _LtBreakSkill4, as SetCaiLiaoData does, so the materials
                // checked here are the ones the screen displays.
                case T_Random_SkillType.Max:
                    List<KeyValue> ltNeedItem4 = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData._LtBreakSkill4[nBreakLv].ltNeedItem;
                    if (CheckCaiLiaoNum(ltNeedItem4))
                    {
                        Break(ltNeedItem4);
                    }
                    break;
            }

        }

        /// <summary>
        /// Spends each required item, grants the nWorldExp of ltUpData at the pre-break level, then
        /// raises the stored break level. CcccloseEvent fires before Close, so its handler runs
        /// while this window is still open.
        /// </summary>
        private void Break(List<KeyValue> ltNeedItem)
        {
            foreach (var n in ltNeedItem)
            {
                Singleton<GameData>.Instance.SubItem(n.m_nKey, (int)n.m_nValue);
            }
            Singleton<GameData>.Instance.AddWorldExp(aSkillBreak.ltUpData[nBreakLv].nWorldExp);
            Singleton<GameData>.Instance.AddSkillBreakLvBySn(m_nSN);
            Singleton<UIManager>.Instance.OpenMessageBoxOne("咦惹~突破成功~");
            CcccloseEvent?.Invoke(true);
            Close();
        }

        /// <summary>
        /// Walks the requirements in order and stops at the first shortfall, showing one message
        /// box. An item with no save entry counts as missing, and an empty list passes. Example:
        /// needing 5 of an item while owning 3 fails; owning 5 passes.
        /// </summary>
        private bool CheckCaiLiaoNum(List<KeyValue> ltNeedItem)
        {
            for (int i = 0; i < ltNeedItem.Count; i++)
            {
                var a = Singleton<GameData>.Instance.m_aSaveData.m_ltItemSaveData.Find((ItemSaveData e) => { return e.nSN == ltNeedItem[i].m_nKey; });
                if (a != null)
                {
                    // An item passes when the owned count reaches the required count.
                    if (a.nNum < ltNeedItem[i].m_nValue)
                    {
                        Singleton<UIManager>.Instance.OpenMessageBoxOne("你知道材料不够的原因是什么吗？");
                        return false;
                    }
                }
                else
                {
                    // No save entry for the item means none is owned; this case shows a different
                    // message from the short-count case.
                    Singleton<UIManager>.Instance.OpenMessageBoxOne("你能告诉我材料不够的原因是什么吗？");
                    return false;
                }
            }

            return true;
        }

        private void Ontop_ButtonBackClickEvent()
        {
            Close();
        }

        /// <summary>
        /// Registers this window at menu level and resolves its asset path by key.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu; 
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixskillupgradeui");
        }

        /// <summary>
        /// Attribute rows are built before material rows. Both read the break level live from
        /// GameData, so calling this again after a break shows the next level.
        /// </summary>
        public void SetData(int nSN)
        {
            m_nSN = nSN;
            SetShuXingData(nSN);
            SetCaiLiaoData(nSN);
        }

        /// <summary>
        /// Uses locals that shadow the fields, so refreshing the display leaves the values used by
        /// Break untouched; the switch mirrors the one in the bottom-button handler.
        /// </summary>
        private void SetCaiLiaoData(int nSN)
        {
            SkillBreak aSkillBreak = Singleton<GameRunTimeData>.Instance.GetSkillBreakDataBySN(nSN);
            int nBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(nSN);

            switch (aSkillBreak.m_eRandom_SkillType)
            {
                case T_Random_SkillType.Skill1:
                    SetCaiLiao(Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData._LtBreakSkill1[nBreakLv]);
                    break;
                case T_Random_SkillType.Skill2:
                    SetCaiLiao(Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData._LtBreakSkill2[nBreakLv]);
                    break;
                case T_Random_SkillType.Skill3:
                    SetCaiLiao(Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData._LtBreakSkill3[nBreakLv]);
                    break;
                case T_Random_SkillType.Default:
                    break;
                case T_Random_SkillType.Max:
                    SetCaiLiao(Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData._LtBreakSkill4[nBreakLv]);
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Material row objects created by SetCaiLiao, kept so the next call can destroy them
        /// before building new ones.
        /// </summary>
        public List<GameObject> tttemp = new List<GameObject>();

        /// <summary>
        /// Replaces every material row: destroys the previous rows, then loads one mid_CaiLiao
        /// prefab per required item showing its name, owned count and required count. An item with
        /// no save entry shows an owned count of 0, and m_aHotFixSkillBreakCaiLiao ends up wrapping
        /// only the last row built.
        /// </summary>
        private void SetCaiLiao(BreakSkillUpItem Item)
        {
            foreach (var n in tttemp)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(n.transform);
            }
            tttemp.Clear();
            foreach (var j in Item.ltNeedItem)
            {
                var a = Singleton<GameData>.Instance.GetItemSaveData(j.m_nKey);
                var b = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.Item, j.m_nKey);
                var c = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/mid_CaiLiao.prefab", null);
                tttemp.Add(c);
                // SetParent keeps the world transform by default, so the local scale is reset to
                // one afterwards to keep the prefab's own size inside the content.
                c.transform.SetParent(m_aCaiLiao_Content.transform);
                c.transform.localScale = Vector3.one;
                m_aHotFixSkillBreakCaiLiao = new HotFixSkillBreakCaiLiao(c.transform);
                if (a != null)
                {
                    m_aHotFixSkillBreakCaiLiao.SetData(b.m_strItemName, a.nNum, (int)j.m_nValue, null);
                }
                else
                {
                    m_aHotFixSkillBreakCaiLiao.SetData(b.m_strItemName, 0, (int)j.m_nValue, null);
                }
            }
        }

        /// <summary>
        /// Attribute row objects from SetShuXingData, destroyed and cleared at the start of each
        /// rebuild.
        /// </summary>
        public List<GameObject> temp = new List<GameObject>();

        /// <summary>
        /// Builds up to three rows from ltUpData at the current level. Row 0 shows the break type
        /// name with m_fSkillBreakUpValue, and row 1 the base character attribute text with
        /// m_fAddBaseCharacterAttribute. Row 2, a slot row, is added only when nSolt is not 0.
        /// </summary>
        private void SetShuXingData(int nSN)
        {
            SkillBreak aSkillBreak = Singleton<GameRunTimeData>.Instance.GetSkillBreakDataBySN(nSN);
            int nBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(nSN);
            BreakSkillUpData aBreakSkillUpData = aSkillBreak.ltUpData[nBreakLv];
            SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN);
            foreach (var n in temp)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(n.transform);
            }
            temp.Clear();
            for (int i = 0; i < 3; i++)
            {
                if (i < 2)
                {
                    GameObject aHotFixSkillBreakShuXingObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/mid_ShuXing.prefab", null);
                    temp.Add(aHotFixSkillBreakShuXingObj);
                    aHotFixSkillBreakShuXingObj.transform.SetParent(m_aShuXing_Content.transform);
                    aHotFixSkillBreakShuXingObj.transform.localScale = Vector3.one;
                    m_aHotFixSkillBreakShuXing = new HotFixSkillBreakShuXing(aHotFixSkillBreakShuXingObj.transform);
                    if (i == 0)
                    {
                        m_aHotFixSkillBreakShuXing.SetData(aBreakSkillUpData.m_sSkillBreakTypeName, false, 0, aBreakSkillUpData.m_fSkillBreakUpValue);
                    }
                    else
                    {
                        string strAttribute = MyTools.GetCharacterBreakAttribute(aBreakSkillUpData.ltAddBaseCharacterAttribute);
                        m_aHotFixSkillBreakShuXing.SetData(strAttribute, false, 0, aBreakSkillUpData.m_fAddBaseCharacterAttribute);
                    }
                }
                else
                {
                    if (aBreakSkillUpData.nSolt != 0)
                    {
                        GameObject s = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/mid_ShuXing.prefab", null);
                        temp.Add(s);
                        s.transform.SetParent(m_aShuXing_Content.transform);
                        s.transform.localScale = Vector3.one;
                        m_aHotFixSkillBreakShuXing = new HotFixSkillBreakShuXing(s.transform);
                        int nCurSoltNum = Singleton<GameData>.Instance.GetCurrentSoltNumBySN_AND_BreakLv(nSN,nBreakLv);
                        // Shows the current slot count together with a second number. At break
                        // level 1 that number is the slots left up to nSoltMaxNum, otherwise
                        // nSolt. Example: nSoltMaxNum 4 with 1 current slot at level 1 gives 3.
                        m_aHotFixSkillBreakShuXing.SetData("天赋槽位", true, nCurSoltNum,
                            nBreakLv == 1? aSkillData.nSoltMaxNum - nCurSoltNum : aBreakSkillUpData.nSolt);
                    }
                }
            }
        }

        public override void Open()
        {
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
