/*
 * Drives a skill screen with four parts: a filterable, sorted scroll list of the player's skill
 * cards, a right-hand panel for one skill, a four-slot loadout row and five loadout-group toggles.
 * InitSkillItemData fills m_ltCurShowSkillCardData from GameRunTimeData.PlayerSkill, taking unlock
 * flags from GameData, then filters and sorts it. SetLoopScrollData hands that list to the
 * LoopScrollRect, whose cells are wrapped and tracked in mapLoopItem. The selected card
 * (m_aCurSelectSkill) or a loadout slot decides what SetRightInitData or SetRightData_2 draws, and
 * m_nCurShowSN records that skill for the panel's buttons. Level-ups, loadout edits and group
 * switches write to the GameData singleton, rebuild the affected views and call SavePlayerData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{

    public class HotFixSkillUILogic_2 : HotFixUIBase
    {
        /// <summary>
        /// Invoked from the back-to-lobby handler just before Close; when null, nothing is called.
        /// </summary>
        public System.Action OnHotFixSkillUICloseEvent;
        /// <summary>
        /// Separate window opened by TuPo clicks; its close callback is wired to CcccloseEvent in
        /// InitLoadSucceeObj.
        /// </summary>
        private HotFixSkillUpgradeUILogic m_aHotFixSkillUpgradeUILogic;
        /// <summary>
        /// Slot-swap window opened when the ShangZhen button finds slot 0 already taken; its two
        /// callbacks route back into this class.
        /// </summary>
        private HotFixShangZhenUI m_aHotFixShangZhenUI;
        //左边按钮
        private Button m_aLeft_ButtonBackToLobby;
        //技能列表
        public LoopScrollRect m_aLoopScrollSkillCard;

        public List<Toggle> m_lSkillSect = new List<Toggle>();

        /// <summary>
        /// The filter last chosen from the type toggles; every later rebuild passes it back to
        /// InitSkillItemData, so level-ups and loadout edits keep the current filter.
        /// </summary>
        T_Random_SkillType m_eskilltype;

        /// <summary>
        /// The card whose highlight is shown and whose data SetRightInitData draws; set from the
        /// first entry of mapLoopItem or by a card click, and null until one of those happens.
        /// </summary>
        public HotFixSkillCardButton m_aCurSelectSkill;
        // The skill the right panel shows, from a card or from a loadout slot; its buttons act on it.
        private int m_nCurShowSN;
        //右边面板
        private Image m_aCurSkill_Icon;
        private Text m_aCurSkill_Name;
        private Text m_aCurSkill_CD;
        private Text m_aCurSkill_NengLiang;
        private Text m_aCurSkill_XiangXiJiNengMiaoShu;
        private Text m_aCurSkill_CuLueJINengMiaoShu;
        private GameObject m_aCurSkill_Content;
        private Toggle m_aToggle_TianFu;
        private Toggle m_aToggle_MiaoShu;
        private GameObject m_aCurSkillMiaoShu;
        private Text m_aJinBi_Text;
        public List<Toggle> m_lSkill_CurSkillGroup = new List<Toggle>();
        //技能栏选择技能组
        public List<HotFixMiniSkillButton> m_lShangZhenSkill = new List<HotFixMiniSkillButton>();


        private Text m_aLeft_SelectSkillGroundName;
        private Button m_aSkill1Button;
        private Button m_aSkill2Button;
        private Button m_aSkill3Button;
        private Button m_aSkill4Button;
        private Text m_aCurSkill_ShengJiNeedGold;
        private Button m_aCurSkill_ButtonShengJi;
        private Button m_aCurSkill_ButtonShangZhen;
        private Text m_aCurSkill_CardNumber;
        private Slider m_aCurSkill_NumSlider;
        private Button m_aCurSkill_ButtonTuPo;
        private GameObject m_aCurSkillGroup_Skill;
        private ToggleGroup m_aSkillToggleContent;


        /// <summary>
        /// Filtered, sorted cards backing the scroll list; InitSkillItemData clears and refills it,
        /// and its index order is the order the cells show.
        /// </summary>
        private List<SkillCardData> m_ltCurShowSkillCardData = new List<SkillCardData>();
        /// <summary>
        /// TianFu item wrappers currently instantiated under m_aCurSkill_Content; each
        /// SetTianFuData variant destroys them all before creating new ones.
        /// </summary>
        private List<HotFixCurSkillTianFuItem> m_lHotFixCurSkillTianFuItem = new List<HotFixCurSkillTianFuItem>();
        private string sTogglePath = "Assets/Art/pgbundle/UI/package_hotfix_skillui/SkillToggle_Item.prefab";
        /// <summary>
        /// The five type-filter toggles built by InitSkillToggle, kept so that the next open can
        /// destroy them before rebuilding.
        /// </summary>
        private List<HotFixSkillToggleItem> m_ltHotFixSkillToggleItem = new List<HotFixSkillToggleItem>();
        /// <summary>
        /// Card wrappers keyed by the scroll cell's GameObject name, added and removed by the
        /// scroll's add and delete callbacks. OnSetScrollCellContent only fills cells found here,
        /// so a cell whose name is not registered stays unfilled.
        /// </summary>
        private Dictionary<string, HotFixSkillCardButton> mapLoopItem = new Dictionary<string, HotFixSkillCardButton>();

        /// <summary>
        /// Looks up every component by name once and wires all handlers. Every later method reads
        /// these fields, so none of them can run before this has.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aHotFixSkillUpgradeUILogic = new HotFixSkillUpgradeUILogic();
            m_aHotFixSkillUpgradeUILogic.Init();
            // Once the upgrade window closes, the card list and right panel are rebuilt and player
            // data is saved, so they show the new level and shard count.
            m_aHotFixSkillUpgradeUILogic.CcccloseEvent = CcccloseEvent;
            // The ShangZhen window reports a chosen target slot through
            // OnShangZhenUI_SkillClickEvent and a background click through
            // OnShangZhenUI_BGClickEvent. Both show the loadout panel again, which was hidden when
            // the window opened.
            m_aHotFixShangZhenUI = new HotFixShangZhenUI();
            m_aHotFixShangZhenUI.Init();
            m_aHotFixShangZhenUI.OnShangZhenUI_SkillClickEvent = OnShangZhenUI_SkillClickEvent;
            m_aHotFixShangZhenUI.OnShangZhenUI_BGClickEvent = OnShangZhenUI_BGClickEvent;

            //左边按钮
            m_aLeft_ButtonBackToLobby = Find("Left_ButtonBackToLobby", null).GetComponent<Button>();
            m_aLeft_ButtonBackToLobby.onClick.AddListener(OnLeft_ButtonBackToLobbyClickEvent);
            //技能列表
            m_aLoopScrollSkillCard = Find("Left_LoopScroll", null).GetComponent<LoopScrollRect>();
            // Starting a drag on the card list hides the current card highlight (see
            // OnBeginDragEvent).
            m_aLoopScrollSkillCard.OnBeginDragEvent = OnBeginDragEvent;
            //技能栏按钮
            HotFixMiniSkillButton aHotFixMiniSkillButton = new HotFixMiniSkillButton(Find("Skill_1_Button", null));
            m_lShangZhenSkill.Add(aHotFixMiniSkillButton);
            aHotFixMiniSkillButton = new HotFixMiniSkillButton(Find("Skill_2_Button", null));
            m_lShangZhenSkill.Add(aHotFixMiniSkillButton);
            aHotFixMiniSkillButton = new HotFixMiniSkillButton(Find("Skill_3_Button", null));
            m_lShangZhenSkill.Add(aHotFixMiniSkillButton);
            aHotFixMiniSkillButton = new HotFixMiniSkillButton(Find("Skill_4_Button", null));
            m_lShangZhenSkill.Add(aHotFixMiniSkillButton);
            //右边面板
            m_aCurSkill_Icon = Find("CurSkill_Icon", null).GetComponent<Image>();
            m_aCurSkill_Name = Find("CurSkill_Name", null).GetComponent<Text>();
            m_aCurSkill_CD = Find("CurSkill_CD", null).GetComponent<Text>();
            m_aCurSkill_NengLiang = Find("CurSkill_NengLiang", null).GetComponent<Text>();
            m_aCurSkill_XiangXiJiNengMiaoShu = Find("CurSkill_XiangXiJiNengMiaoShu", null).GetComponent<Text>();
            m_aCurSkill_CuLueJINengMiaoShu = Find("CurSkill_CuLueJINengMiaoShu", null).GetComponent<Text>();
            // Parent of the TianFu items; Toggle_TianFu also shows or hides this same object.
            m_aCurSkill_Content = Find("CurSkill_Content", null).gameObject;
            m_aToggle_TianFu = Find("Toggle_TianFu", null).GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aToggle_TianFu, OnToggle_TianFuValueChanged);
            m_aToggle_MiaoShu = Find("Toggle_MiaoShu", null).GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aToggle_MiaoShu, OnToggle_MiaoShuValueChanged);
            m_aCurSkillMiaoShu = Find("CurSkillMiaoShu", null).gameObject;
            // The five group toggles are stored in index order 0 to 4, which matches
            // CurSelectSkillGroupIndxe as DevInit uses it. Each toggle gets its own handler so
            // that it can pass its index and recolor its own label.
            Toggle temp = Find("CurSkillGroup_1", null).GetComponent<Toggle>();
            temp.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_1);
            m_lSkill_CurSkillGroup.Add(temp);
            temp = Find("CurSkillGroup_2", null).GetComponent<Toggle>();
            temp.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_2);
            m_lSkill_CurSkillGroup.Add(temp);
            temp = Find("CurSkillGroup_3", null).GetComponent<Toggle>();
            temp.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_3);
            m_lSkill_CurSkillGroup.Add(temp);
            temp = Find("CurSkillGroup_4", null).GetComponent<Toggle>();
            temp.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_4);
            m_lSkill_CurSkillGroup.Add(temp);
            temp = Find("CurSkillGroup_5", null).GetComponent<Toggle>();
            temp.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_5);
            m_lSkill_CurSkillGroup.Add(temp);
            m_aJinBi_Text = Find("JinBi_Text", null).GetComponent<Text>();
            m_aLeft_SelectSkillGroundName = Find("Left_SelectSkillGroundName", null).GetComponent<Text>();
            // Label1 is set black here; afterwards each group handler sets its label black when
            // its toggle is on and white when it is off.
            Find("Label1", null).GetComponent<Text>().color = Color.black;



            // Skill1Button to Skill4Button draw the skill in loadout slots 0 to 3 on the right
            // panel through SetRightData.
            m_aSkill1Button = Find("Skill1Button", null).GetComponent<Button>();
            m_aSkill2Button = Find("Skill2Button", null).GetComponent<Button>();
            m_aSkill3Button = Find("Skill3Button", null).GetComponent<Button>();
            m_aSkill4Button = Find("Skill4Button", null).GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aSkill1Button, OnSkill1ButtonClick);
            HotFixTools.ButtonAddListener(m_aSkill2Button, OnSkill2ButtonClick);
            HotFixTools.ButtonAddListener(m_aSkill3Button, OnSkill3ButtonClick);
            HotFixTools.ButtonAddListener(m_aSkill4Button, OnSkill4ButtonClick);

            // The panel's ShengJi, ShangZhen and TuPo buttons act on m_nCurShowSN, so they follow
            // whichever skill the panel drew last, whether it came from a card or from a loadout
            // slot.
            m_aCurSkill_ShengJiNeedGold = Find("CurSkill_ShengJiNeedGold", null).GetComponent<Text>();
            m_aCurSkill_ButtonShengJi = Find("CurSkill_ButtonShengJi", null).GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aCurSkill_ButtonShengJi, OnCurSkill_ButtonShengJiClick);
            m_aCurSkill_ButtonShangZhen = Find("CurSkill_ButtonShangZhen", null).GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aCurSkill_ButtonShangZhen, OnCurSkill_ButtonShangZhenClick);


            m_aCurSkill_CardNumber = Find("CurSkill_CardNumber", null).GetComponent<Text>();
            m_aCurSkill_NumSlider = Find("CurSkill_NumSlider", null).GetComponent<Slider>();
            m_aCurSkill_ButtonTuPo = Find("CurSkill_ButtonTuPo", null).GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aCurSkill_ButtonTuPo, OnCurSkill_ButtonTuPoClick);
            // Hidden while the ShangZhen window is open and shown again by that window's
            // callbacks.
            m_aCurSkillGroup_Skill = Find("CurSkillGroup_Skill", null).gameObject;
            // InitSkillToggle assigns this group to every filter toggle, so at most one filter is
            // on at a time.
            m_aSkillToggleContent = Find("SkillToggleContent", null).GetComponent<ToggleGroup>();

        }

        /// <summary>
        /// A background click in the ShangZhen window only brings the loadout panel back; the
        /// loadout itself is not changed.
        /// </summary>
        private void OnShangZhenUI_BGClickEvent()
        {
            m_aCurSkillGroup_Skill.SetActive(true);
        }

        /// <summary>
        /// Passes the shown SN along, exactly as a card's own TuPo button does.
        /// </summary>
        private void OnCurSkill_ButtonTuPoClick()
        {
            OnTuPoClickEvent(m_nCurShowSN);
        }

        private void OnCurSkill_ButtonShangZhenClick()
        {
            OnClickShangZhenButtonEvent(m_nCurShowSN);
        }

        /// <summary>
        /// Fetches the shown skill's SkillData by SN so that the same OnShengJiClickEvent that
        /// cards use can check the level cap and costs.
        /// </summary>
        private void OnCurSkill_ButtonShengJiClick()
        {
            OnShengJiClickEvent(Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(m_nCurShowSN));
        }

        private void OnSkill1ButtonClick()
        {
            SetRightData(0);
        }
        /// <summary>
        /// n is a loadout slot index from 0 to 3. An empty slot (SN 0, or none stored) leaves the
        /// panel as it is.
        /// </summary>
        private void SetRightData(int n)
        {
            // The list is the current group's loadout from GameData. With [3, 8, 0, 5],
            // SetRightData(2) returns early because slot 2 holds 0, while SetRightData(3) draws
            // skill 5.
            List<int> ltGroup = Singleton<GameData>.Instance.GetCurSelectSkill();
            if (n >= ltGroup.Count || ltGroup[n] == 0)
                return;
            int sn = ltGroup[n];
            SetRightData_2(sn);
        }
        /// <summary>
        /// Draws the right panel for any SN and leaves m_aCurSelectSkill alone, so the card
        /// highlight and list selection stay as they were. The level comes from
        /// GameData.GetSkillLvBySN, and the cost row from GetSkillUpNeedGoldAndCardByLvAndQua for
        /// that level and quality. The ShangZhen state, ShengJi/TuPo visibility and the TianFu row
        /// are then refreshed for the same SN.
        /// </summary>
        private void SetRightData_2(int sn)
        {
            m_nCurShowSN = sn;
            SkillData m_aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(sn);
            // The icon path is resolved to a sprite through UIManager's atlas lookup.
            m_aCurSkill_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(m_aSkillData.SkillIconPath);
            m_aCurSkill_Name.text = m_aSkillData.m_strSkillName;
            // The CD value gets an "s" suffix, so 1.5 shows as "1.5s".
            m_aCurSkill_CD.text = m_aSkillData.m_fCD.ToString() + "s";
            m_aCurSkill_NengLiang.text = m_aSkillData.m_nMagicCost.ToString();
            m_aCurSkill_XiangXiJiNengMiaoShu.text = MyTools.GetSkillDescribe(m_aSkillData, Singleton<GameData>.Instance.GetSkillLvBySN(m_aSkillData.m_nSN));
            m_aCurSkill_CuLueJINengMiaoShu.text = MyTools.GetSkillShortDescribe(m_aSkillData, Singleton<GameData>.Instance.GetSkillLvBySN(m_aSkillData.m_nSN));

            //等级升级数据
            List<float> ltShengJiNeed = Singleton<GameData>.Instance.GetSkillUpNeedGoldAndCardByLvAndQua(Singleton<GameData>.Instance.GetSkillLvBySN(sn), m_aSkillData.m_eQuality);

            // Index 0 of the cost row is the gold text. Index 1 is the card need, used both in the
            // "have/need" text and as the slider divisor.
            m_aCurSkill_ShengJiNeedGold.text = ltShengJiNeed[0].ToString();
            //小卡牌碎片个数        
            m_aCurSkill_CardNumber.text = (Singleton<GameData>.Instance.GetSkillCardNumBySN(sn)).ToString() + "/" + ltShengJiNeed[1].ToString();
            // The need is a float, so this is a real ratio. For example, 6 shards against a
            // need of 10 gives 0.6. If the need is 0, the result is infinity or NaN, not an
            // exception.
            m_aCurSkill_NumSlider.value = Singleton<GameData>.Instance.GetSkillCardNumBySN(sn) / ltShengJiNeed[1];
            SetCurSkill_ButtonShangZhenInteractable_2(sn);
            SetCurSkill_ButtonShengJiOrTuPoActive_2(sn);
            SetTianFuData_2(sn);
        }
        /// <summary>
        /// Rebuilds the TianFu slot row for a given SN. The number of open slots comes from
        /// GetCurrentSoltNumBySN_AND_BreakLv with the skill's break level. An open slot with an
        /// equipped entry shows the frame and gem for that entry's quality, an open slot without
        /// one shows only a frame, and the slots left up to nSoltMaxNum get the parameterless
        /// SetData. Example: nSoltMaxNum 4, two open slots and one entry give one filled slot, one
        /// empty frame and two from SetData().
        /// </summary>
        private void SetTianFuData_2(int sn)
        {


            SkillData m_aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(sn);

            // Frame and gem art are picked by the skill's first type only; an empty
            // ltRandom_SkillType throws here.
            T_Random_SkillType aSkillType = m_aSkillData.ltRandom_SkillType[0];
            int nScilltBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(sn);
            List<SubTalentData> ltlls = Singleton<GameData>.Instance.GetTalentDataBySkillSN(sn);
            int nnum = Singleton<GameData>.Instance.GetCurrentSoltNumBySN_AND_BreakLv(sn, nScilltBreakLv);

            // The old items are destroyed first, so repeated calls replace the row instead of
            // adding to it.
            foreach (var item in m_lHotFixCurSkillTianFuItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);

            }
            m_lHotFixCurSkillTianFuItem.Clear();
            //已经解锁的天赋数量
            for (int i = 0; i < nnum; i++)
            {
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/CurSkill_TianFuItem.prefab", m_aCurSkill_Content.transform);
                HotFixCurSkillTianFuItem aHotFixCurSkillTianFuItem = new HotFixCurSkillTianFuItem(aObj.transform);
                m_lHotFixCurSkillTianFuItem.Add(aHotFixCurSkillTianFuItem);
                DesignTalentData m_aTalentData = null;
                // The equipped list may be null or shorter than the open count; in either case the
                // slot falls to the empty-frame branch.
                if (ltlls != null)
                {
                    if (ltlls.Count > i)
                    {
                        m_aTalentData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.E_Design_Talent, ltlls[i].nTalentSN);
                    }
                }

                if (m_aTalentData != null)
                {
                    T_Quality eQuality = m_aTalentData.eQuality;
                    string aAoCaoPath = GetAoCaoPath(aSkillType, eQuality);
                    string aBaoShiPath = GetBaoShiPath(aSkillType, eQuality);
                    aHotFixCurSkillTianFuItem.SetData(aAoCaoPath, aBaoShiPath, m_aTalentData.strShowName, m_aTalentData.m_nSN, sn);
                }
                else
                {
                    // An empty open slot uses the E_Quality_Pu frame, which GetAoCaoPath maps to
                    // the same suffix as E_Quality_Xi.
                    string aAoCaoPath = GetAoCaoPath(aSkillType, T_Quality.E_Quality_Pu);
                    aHotFixCurSkillTianFuItem.SetData(aAoCaoPath);
                }

            }
            //未解锁的天赋数量
            int nnum2 = m_aSkillData.nSoltMaxNum - nnum;
            // If the open count is larger than nSoltMaxNum, nnum2 is negative and this loop makes
            // no items.
            for (int i = 0; i < nnum2; i++)
            {
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/CurSkill_TianFuItem.prefab", m_aCurSkill_Content.transform);
                HotFixCurSkillTianFuItem aHotFixCurSkillTianFuItem = new HotFixCurSkillTianFuItem(aObj.transform);
                m_lHotFixCurSkillTianFuItem.Add(aHotFixCurSkillTianFuItem);

                aHotFixCurSkillTianFuItem.SetData();
            }

        }
        /// <summary>
        /// Shows TuPo instead of ShengJi when the skill level equals entry i of NeedBreakSkillLv
        /// and the break level equals i. Example with entries [10, 20]: level 10 at break level 0
        /// shows TuPo, level 10 at break level 1 shows ShengJi, and level 20 at break level 1 shows
        /// TuPo. An empty list leaves ShengJi shown.
        /// </summary>
        private void SetCurSkill_ButtonShengJiOrTuPoActive_2(int sn)
        {
            m_aCurSkill_ButtonShengJi.gameObject.SetActive(true);
            m_aCurSkill_ButtonTuPo.gameObject.SetActive(false);

            // ShengJi is shown by default; the first matching entry swaps the two buttons and
            // stops the loop.
            for (int i = 0, length = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.NeedBreakSkillLv.Count; i < length; i++)
            {
                if (Singleton<GameData>.Instance.GetSkillLvBySN(sn) == Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.NeedBreakSkillLv[i] &&
                    i == Singleton<GameData>.Instance.GetSkillBreakLvBySN(sn))
                {
                    m_aCurSkill_ButtonShengJi.gameObject.SetActive(false);
                    m_aCurSkill_ButtonTuPo.gameObject.SetActive(true);
                    break;
                }
            }
        }
        /// <summary>
        /// ShangZhen is disabled when the SN is already in any slot of the current group, and
        /// enabled otherwise.
        /// </summary>
        private void SetCurSkill_ButtonShangZhenInteractable_2(int sn)
        {
            List<int> ltSwapData = Singleton<GameData>.Instance.GetCurSelectSkill();

            if (ltSwapData.Contains(sn))
            {
                m_aCurSkill_ButtonShangZhen.interactable = false;
            }
            else
            {
                m_aCurSkill_ButtonShangZhen.interactable = true;
            }
        }

        private void OnSkill2ButtonClick()
        {
            SetRightData(1);
        }
        private void OnSkill3ButtonClick()
        {
            SetRightData(2);
        }
        private void OnSkill4ButtonClick()
        {
            SetRightData(3);
        }

        /// <summary>
        /// These two toggles only show or hide their panels; no data is rebuilt.
        /// </summary>
        private void OnToggle_MiaoShuValueChanged(bool arg0)
        {
            m_aCurSkillMiaoShu.SetActive(arg0);
        }

        private void OnToggle_TianFuValueChanged(bool arg0)
        {
            m_aCurSkill_Content.SetActive(arg0);
        }

        /// <summary>
        /// Runs when the upgrade window closes, and its bool is not read. It drops the highlight,
        /// rebuilds the list with the same filter while keeping the scroll position, redraws the
        /// panel from m_aCurSelectSkill and saves.
        /// </summary>
        private void CcccloseEvent(bool obj)
        {
            if (m_aCurSelectSkill != null)
            {
                m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(false);
            }
            InitSkillItemData(m_eskilltype);
            SetLoopScrollData(m_ltCurShowSkillCardData, false);
            SetRightInitData();
            Singleton<GameData>.Instance.SavePlayerData(true);
        }
        /// <summary>
        /// Acts only when a filter toggle turns on; the off call for the previously active toggle
        /// does nothing. Each of the five listed types rebuilds the list and refills it from the
        /// top, while any other value only stores the type. Afterwards the first card mapLoopItem
        /// enumerates becomes the selection and the panel is redrawn; if mapLoopItem is empty, the
        /// previous selection is kept.
        /// </summary>
        private void OnSkillGroupValueChangedEvent(T_Random_SkillType m_aSkillType, bool bTemp)
        {
            if (bTemp)
            {
                m_eskilltype = m_aSkillType;
                switch (m_aSkillType)
                {
                    case T_Random_SkillType.None:
                        // All five cases run the same two calls, differing only in the type passed
                        // to InitSkillItemData.
                        InitSkillItemData(T_Random_SkillType.None);
                        SetLoopScrollData(m_ltCurShowSkillCardData, true);
                        break;
                    case T_Random_SkillType.ShangHai:
                        InitSkillItemData(T_Random_SkillType.ShangHai);
                        SetLoopScrollData(m_ltCurShowSkillCardData, true);
                        break;
                    case T_Random_SkillType.AddEnergy:
                        InitSkillItemData(T_Random_SkillType.AddEnergy);
                        SetLoopScrollData(m_ltCurShowSkillCardData, true);
                        break;
                    case T_Random_SkillType.Summon:
                        InitSkillItemData(T_Random_SkillType.Summon);
                        SetLoopScrollData(m_ltCurShowSkillCardData, true);
                        break;
                    case T_Random_SkillType.All:
                        InitSkillItemData(T_Random_SkillType.All);
                        SetLoopScrollData(m_ltCurShowSkillCardData, true);
                        break;
                    default:
                        break;
                }
                // The foreach with an immediate break just takes the first entry the dictionary
                // yields; it does not search for a particular card.
                foreach (var item in mapLoopItem)
                {
                    m_aCurSelectSkill = item.Value;
                    break;
                }

                SetRightInitData();
                // SetRightInitData has already rebuilt the TianFu row through SetTianFuData, so
                // this call destroys it and builds it once more for the same card.
                SetTianFuData_2();
            }
        }
        /// <summary>
        /// Callback from the ShangZhen window that places skill m_nSN into slot n of the current
        /// group, after rebuilding the loadout from the four mini buttons with 0 for an empty one.
        /// If the skill is already in slot n, nothing changes. If it sits elsewhere and slot n is
        /// empty, it moves there; if it sits elsewhere and slot n is taken, the two skills swap. If
        /// it is not in the loadout, it overwrites slot n. Each change rebuilds the list, redraws
        /// the mini buttons and saves.
        /// </summary>
        private void OnShangZhenUI_SkillClickEvent(int m_nSN, int n)
        {
            List<int> ltSwapData = Singleton<GameData>.Instance.GetCurSelectSkill();
            m_aCurSkillGroup_Skill.SetActive(true);
            // The list is cleared and refilled from the mini buttons, one entry per button and
            // four in all.
            ltSwapData.Clear();
            for (int i = 0; i < m_lShangZhenSkill.Count; ++i)
            {
                if (m_lShangZhenSkill[i].m_aSkillData != null)
                {
                    ltSwapData.Add(m_lShangZhenSkill[i].m_aSkillData.m_nSN);
                }
                else
                {
                    ltSwapData.Add(0);
                }
            }

            if (ltSwapData.Contains(m_nSN))//存在该技能
            {
                if (ltSwapData[n] == m_nSN)//交换位置相同直接return
                {
                    return;
                }
                else if (ltSwapData[n] == 0)//交换的位置为空
                {
                    // Example: slots [5, 0, 7, 0] with skill 5 sent to slot 1 give [0, 5, 7, 0].
                    for (int i = 0; i < ltSwapData.Count; i++)
                    {
                        if (ltSwapData[i] == m_nSN)
                        {
                            Singleton<GameData>.Instance.GetCurSelectSkill()[n] = m_nSN;
                            Singleton<GameData>.Instance.GetCurSelectSkill()[i] = 0;
                            InitSkillItemData(m_eskilltype);
                            SetLoopScrollData(m_ltCurShowSkillCardData, false);
                            SetRightSkillGroupData();
                            // SetRightSkillGroupData skips zero entries, so the vacated mini
                            // button is cleared here; otherwise it would keep showing the moved
                            // skill.
                            m_lShangZhenSkill[i].SetData(null);
                            Singleton<GameData>.Instance.SavePlayerData(true);
                            return;
                        }
                    }
                }
                else
                {
                    // Example: slots [5, 0, 7, 0] with skill 5 sent to slot 2 make nTempSN 7 and
                    // give [7, 0, 5, 0]. Both slots stay non-zero, so SetRightSkillGroupData
                    // redraws both.
                    int nTempSN = Singleton<GameData>.Instance.GetCurSelectSkill()[n];
                    for (int i = 0; i < ltSwapData.Count; i++)
                    {
                        if (ltSwapData[i] == m_nSN)
                        {
                            Singleton<GameData>.Instance.GetCurSelectSkill()[n] = m_nSN;
                            Singleton<GameData>.Instance.GetCurSelectSkill()[i] = nTempSN;
                            InitSkillItemData(m_eskilltype);
                            SetLoopScrollData(m_ltCurShowSkillCardData, false);
                            SetRightSkillGroupData();
                            Singleton<GameData>.Instance.SavePlayerData(true);
                            return;
                        }
                    }
                }

            }
            else//不存在该技能
            {
                // Example: slots [5, 0, 7, 0] with skill 9 sent to slot 2 give [5, 0, 9, 0], and
                // skill 7 leaves the loadout. The ShangZhen button is then rechecked for the
                // selected card.
                Singleton<GameData>.Instance.GetCurSelectSkill()[n] = m_nSN;
                InitSkillItemData(m_eskilltype);
                SetLoopScrollData(m_ltCurShowSkillCardData, false);
                SetRightSkillGroupData();
                SetCurSkill_ButtonShangZhenInteractable();
                Singleton<GameData>.Instance.SavePlayerData(true);
            }
        }

        /// <summary>
        /// Same row rebuild as SetTianFuData_2(int), but for m_aCurSelectSkill, which must be
        /// non-null here.
        /// </summary>
        private void SetTianFuData_2()
        {


            SkillData m_aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(m_aCurSelectSkill.m_nSN);

            T_Random_SkillType aSkillType = m_aSkillData.ltRandom_SkillType[0];
            int nScilltBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(m_aCurSelectSkill.m_nSN);
            List<SubTalentData> ltlls = Singleton<GameData>.Instance.GetTalentDataBySkillSN(m_aCurSelectSkill.m_nSN);
            int nnum = Singleton<GameData>.Instance.GetCurrentSoltNumBySN_AND_BreakLv(m_aCurSelectSkill.m_nSN, nScilltBreakLv);

            foreach (var item in m_lHotFixCurSkillTianFuItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);
            }
            m_lHotFixCurSkillTianFuItem.Clear();
            //已经解锁的天赋数量
            for (int i = 0; i < nnum; i++)
            {
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/CurSkill_TianFuItem.prefab", m_aCurSkill_Content.transform);
                HotFixCurSkillTianFuItem aHotFixCurSkillTianFuItem = new HotFixCurSkillTianFuItem(aObj.transform);
                m_lHotFixCurSkillTianFuItem.Add(aHotFixCurSkillTianFuItem);
                DesignTalentData m_aTalentData = null;
                if (ltlls != null)
                {
                    if (ltlls.Count > i)
                    {
                        m_aTalentData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.E_Design_Talent, ltlls[i].nTalentSN);
                    }
                }

                if (m_aTalentData != null)
                {
                    T_Quality eQuality = m_aTalentData.eQuality;
                    string aAoCaoPath = GetAoCaoPath(aSkillType, eQuality);
                    string aBaoShiPath = GetBaoShiPath(aSkillType, eQuality);
                    aHotFixCurSkillTianFuItem.SetData(aAoCaoPath, aBaoShiPath, m_aTalentData.strShowName, m_aTalentData.m_nSN, m_aCurSelectSkill.m_nSN);
                }
                else
                {
                    string aAoCaoPath = GetAoCaoPath(aSkillType, T_Quality.E_Quality_Pu);
                    aHotFixCurSkillTianFuItem.SetData(aAoCaoPath);
                }

            }
            //未解锁的天赋数量
            int nnum2 = m_aSkillData.nSoltMaxNum - nnum;
            for (int i = 0; i < nnum2; i++)
            {
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/CurSkill_TianFuItem.prefab", m_aCurSkill_Content.transform);
                HotFixCurSkillTianFuItem aHotFixCurSkillTianFuItem = new HotFixCurSkillTianFuItem(aObj.transform);
                m_lHotFixCurSkillTianFuItem.Add(aHotFixCurSkillTianFuItem);

                aHotFixCurSkillTianFuItem.SetData();
            }

        }
        /// <summary>
        /// Each group toggle passes its index to the shared handler and recolors its own label:
        /// black when on, white when off.
        /// </summary>
        private void OnCurSkillGroupValueChangedEvent_1(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 0);
            if (temp)
            {
                Find("Label1", null).GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label1", null).GetComponent<Text>().color = Color.white;
            }
        }

        private void OnCurSkillGroupValueChangedEvent_2(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 1);
            if (temp)
            {
                Find("Label2", null).GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label2", null).GetComponent<Text>().color = Color.white;
            }
        }

        private void OnCurSkillGroupValueChangedEvent_3(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 2);
            if (temp)
            {
                Find("Label3", null).GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label3", null).GetComponent<Text>().color = Color.white;
            }
        }

        private void OnCurSkillGroupValueChangedEvent_4(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 3);
            if (temp)
            {
                Find("Label4", null).GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label4", null).GetComponent<Text>().color = Color.white;
            }
        }
        private void OnCurSkillGroupValueChangedEvent_5(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 4);
            if (temp)
            {
                Find("Label5", null).GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label5", null).GetComponent<Text>().color = Color.white;
            }
        }

        /// <summary>
        /// Only the toggle turning on acts. It stores the index as the current group, reloads the
        /// list and mini buttons through RefreshSelectGroup, and saves. The matching off call from
        /// the previous toggle is ignored.
        /// </summary>
        private void OnCurSkillGroupValueChangedEvent(bool temp, int i)
        {
            if (temp)
            {
                Singleton<GameData>.Instance.CurSelectSkillGroupIndxe = i;
                RefreshSelectGroup();
                Singleton<GameData>.Instance.SavePlayerData(true);
            }
        }
        /// <summary>
        /// The number that GetCanUpSkillNum reports is pushed to RedManager under "Lobby.skill"
        /// before closing, so the lobby entry reflects any changes made on this screen. The close
        /// event runs before Close.
        /// </summary>
        private void OnLeft_ButtonBackToLobbyClickEvent()
        {
            //--红点--
            int nNum = Singleton<GameData>.Instance.GetCanUpSkillNum();
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.skill", nNum);

            if (OnHotFixSkillUICloseEvent != null)
            {
                OnHotFixSkillUICloseEvent();
            }
            Close();
        }
        /// <summary>
        /// A drag only hides the highlight; m_aCurSelectSkill stays set, so the panel keeps showing
        /// that skill.
        /// </summary>
        private void OnBeginDragEvent(bool temp)
        {
            if (m_aCurSelectSkill == null)
            {
                return;
            }

            m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(false);
        }
        /// <summary>
        /// Rebuilds the card list from every entry of PlayerSkill, then keeps only cards whose
        /// first type equals the filter. For None, ShangHai, AddEnergy and Summon, cards of any
        /// other type are removed. All, like any other value, reaches default, removes nothing and
        /// keeps every card. The list is sorted last.
        /// </summary>
        private void InitSkillItemData(T_Random_SkillType m_eSkillType)
        {

            // A fresh SkillCardData is made for each skill, so flags computed on a previous
            // rebuild are never reused.
            m_ltCurShowSkillCardData.Clear();
            for (int i = 0; i < Singleton<GameRunTimeData>.Instance.PlayerSkill.Count; i++)
            {
                SkillCardData aSkillCardData = new SkillCardData();
                aSkillCardData.m_aSkillData = Singleton<GameRunTimeData>.Instance.PlayerSkill[i];
                aSkillCardData.bUnLock = Singleton<GameData>.Instance.HasSkillUnLock(Singleton<GameRunTimeData>.Instance.PlayerSkill[i].m_nSN);
                aSkillCardData.nSN = Singleton<GameRunTimeData>.Instance.PlayerSkill[i].m_nSN;
                m_ltCurShowSkillCardData.Add(aSkillCardData);
            }

            // Cards to drop are collected first and removed after the loop, so the loop never
            // indexes a list that is shrinking.
            var ltTempItem = new List<SkillCardData>();
            for (int i = 0; i < m_ltCurShowSkillCardData.Count; i++)
            {
                switch (m_eSkillType)
                {
                    case T_Random_SkillType.None:
                        if (m_ltCurShowSkillCardData[i].m_aSkillData.ltRandom_SkillType[0] != T_Random_SkillType.None)
                        {
                            ltTempItem.Add(m_ltCurShowSkillCardData[i]);
                        }
                        break;
                    case T_Random_SkillType.ShangHai:
                        if (m_ltCurShowSkillCardData[i].m_aSkillData.ltRandom_SkillType[0] != T_Random_SkillType.ShangHai)
                        {
                            ltTempItem.Add(m_ltCurShowSkillCardData[i]);
                        }
                        break;
                    case T_Random_SkillType.AddEnergy:
                        if (m_ltCurShowSkillCardData[i].m_aSkillData.ltRandom_SkillType[0] != T_Random_SkillType.AddEnergy)
                        {
                            ltTempItem.Add(m_ltCurShowSkillCardData[i]);
                        }
                        break;
                    case T_Random_SkillType.Summon:
                        if (m_ltCurShowSkillCardData[i].m_aSkillData.ltRandom_SkillType[0] != T_Random_SkillType.Summon)
                        {
                            ltTempItem.Add(m_ltCurShowSkillCardData[i]);
                        }
                        break;
                    default:
                        break;
                }
            }

            for (int i = 0; i < ltTempItem.Count; i++)
            {
                m_ltCurShowSkillCardData.Remove(ltTempItem[i]);
            }
            SortSkillItemData(m_ltCurShowSkillCardData);
        }
        /// <summary>
        /// Sorts in place: unlocked cards come before locked ones, then a lower m_eQuality value
        /// comes first, and equal quality falls back to ascending SN. Example: two unlocked cards
        /// of equal quality with SN 12 and 7 are ordered 7 then 12, and an unlocked card precedes a
        /// locked one whatever their qualities.
        /// </summary>
        private void SortSkillItemData(List<SkillCardData> lt)
        {
            lt.Sort((a, b) =>
            {
                //bUnLock true 排在前面
                if (a.bUnLock && !b.bUnLock)
                {
                    return -1;
                }
                else if (!a.bUnLock && b.bUnLock)
                {
                    return 1;
                }
                //品质 低排在前面
                else if (a.m_aSkillData.m_eQuality <= b.m_aSkillData.m_eQuality)
                {
                    if (a.m_aSkillData.m_eQuality != b.m_aSkillData.m_eQuality)
                    {
                        return -1;
                    }
                    else
                    {
                        return a.m_aSkillData.m_nSN.CompareTo(b.m_aSkillData.m_nSN);
                    }

                }
                // Reached when both cards have the same unlock state and a's quality value is
                // larger, which puts a after b.
                return 1;
            });
        }
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }
        /// <summary>
        /// Runs on each open. Turning on the stored group toggle fires its handler when the value
        /// changes, which stores the group, refreshes the list and mini buttons and saves. Then the
        /// gold text, the filtered card list, the first card as selection, the panel, the loadout
        /// and the filter toggles are built, in that order.
        /// </summary>
        public void DevInit()
        {
            // CurSelectSkillGroupIndxe must lie in 0 to 4 to index the five toggles.
            m_lSkill_CurSkillGroup[Singleton<GameData>.Instance.CurSelectSkillGroupIndxe].isOn = true;


            m_aJinBi_Text.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);
            InitSkillItemData(m_eskilltype);
            SetLoopScrollData(m_ltCurShowSkillCardData, true);

            // Takes whichever entry mapLoopItem enumerates first as the initial selection; if the
            // map is empty, the old selection stays.
            foreach (var item in mapLoopItem)
            {
                m_aCurSelectSkill = item.Value;
                break;
            }
            //右边面板初始化
            SetRightInitData();
            SetRightSkillGroupData();
            InitSkillToggle();

        }
        /// <summary>
        /// Destroys any filter toggles from an earlier open, then creates five from one prefab in
        /// the order All, None, ShangHai, Summon, AddEnergy. Each one joins m_aSkillToggleContent's
        /// group and reports to OnToggle_IconToggleValueChangedEvent.
        /// </summary>
        private void InitSkillToggle()
        {
            for (int i = 0; i < m_ltHotFixSkillToggleItem.Count; i++)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixSkillToggleItem[i].m_aObj);
            }
            m_ltHotFixSkillToggleItem.Clear();

            // Each toggle is parented under the ToggleGroup's transform and then also assigned to
            // that group explicitly.
            HotFixSkillToggleItem aHotFixSkillToggleItem = new HotFixSkillToggleItem(Singleton<ResouceLoadManager>.Instance.LoadObj(sTogglePath, m_aSkillToggleContent.transform).transform);
            aHotFixSkillToggleItem.m_aToggle_IconToggle.group = m_aSkillToggleContent;
            aHotFixSkillToggleItem.SetData(PublicConst.AllTypePath, "全部", T_Random_SkillType.All);
            aHotFixSkillToggleItem.OnToggle_IconToggleValueChangedEvent = OnToggle_IconToggleValueChangedEvent;
            m_ltHotFixSkillToggleItem.Add(aHotFixSkillToggleItem);

            aHotFixSkillToggleItem = new HotFixSkillToggleItem(Singleton<ResouceLoadManager>.Instance.LoadObj(sTogglePath, m_aSkillToggleContent.transform).transform);
            aHotFixSkillToggleItem.m_aToggle_IconToggle.group = m_aSkillToggleContent;
            aHotFixSkillToggleItem.SetData(PublicConst.TongYongTypePath, "通用", T_Random_SkillType.None);
            aHotFixSkillToggleItem.OnToggle_IconToggleValueChangedEvent = OnToggle_IconToggleValueChangedEvent;
            m_ltHotFixSkillToggleItem.Add(aHotFixSkillToggleItem);


            aHotFixSkillToggleItem = new HotFixSkillToggleItem(Singleton<ResouceLoadManager>.Instance.LoadObj(sTogglePath, m_aSkillToggleContent.transform).transform);
            aHotFixSkillToggleItem.m_aToggle_IconToggle.group = m_aSkillToggleContent;
            aHotFixSkillToggleItem.SetData(PublicConst.DanDaoTypePath, "弹道", T_Random_SkillType.ShangHai);
            aHotFixSkillToggleItem.OnToggle_IconToggleValueChangedEvent = OnToggle_IconToggleValueChangedEvent;
            m_ltHotFixSkillToggleItem.Add(aHotFixSkillToggleItem);

            aHotFixSkillToggleItem = new HotFixSkillToggleItem(Singleton<ResouceLoadManager>.Instance.LoadObj(sTogglePath, m_aSkillToggleContent.transform).transform);
            aHotFixSkillToggleItem.m_aToggle_IconToggle.group = m_aSkillToggleContent;
            aHotFixSkillToggleItem.SetData(PublicConst.ZhaoHuanTypePath, "召唤", T_Random_SkillType.Summon);
            aHotFixSkillToggleItem.OnToggle_IconToggleValueChangedEvent = OnToggle_IconToggleValueChangedEvent;
            m_ltHotFixSkillToggleItem.Add(aHotFixSkillToggleItem);

            aHotFixSkillToggleItem = new HotFixSkillToggleItem(Singleton<ResouceLoadManager>.Instance.LoadObj(sTogglePath, m_aSkillToggleContent.transform).transform);
            aHotFixSkillToggleItem.m_aToggle_IconToggle.group = m_aSkillToggleContent;
            aHotFixSkillToggleItem.SetData(PublicConst.NengLiangTypePath, "能量", T_Random_SkillType.AddEnergy);
            aHotFixSkillToggleItem.OnToggle_IconToggleValueChangedEvent = OnToggle_IconToggleValueChangedEvent;
            m_ltHotFixSkillToggleItem.Add(aHotFixSkillToggleItem);

        }
        /// <summary>
        /// Recolors the toggle's label and icon, black with the background shown when on and white
        /// with it hidden when off. It then passes the toggle's type to
        /// OnSkillGroupValueChangedEvent, which ignores the off call.
        /// </summary>
        private void OnToggle_IconToggleValueChangedEvent(HotFixSkillToggleItem aHotFixSkillToggleItem, bool b)
        {
            if (b)
            {
                aHotFixSkillToggleItem.m_aToggle_name.color = Color.black;
                aHotFixSkillToggleItem.m_aToggle_Icon.color = Color.black;
                aHotFixSkillToggleItem.m_aToggle_BG.SetActive(true);

            }
            else
            {
                aHotFixSkillToggleItem.m_aToggle_name.color = Color.white;
                aHotFixSkillToggleItem.m_aToggle_Icon.color = Color.white;
                aHotFixSkillToggleItem.m_aToggle_BG.SetActive(false);
            }
            OnSkillGroupValueChangedEvent(aHotFixSkillToggleItem.m_eType, b);
        }
        /// <summary>
        /// Sets each mini button from the non-zero slots of the current group. Zero slots are
        /// skipped, so their buttons keep whatever they showed before; callers that empty a slot
        /// clear that button themselves.
        /// </summary>
        private void SetRightSkillGroupData()
        {
            List<int> ltSwapData = Singleton<GameData>.Instance.GetCurSelectSkill();
            //方块边框
            for (int i = 0, ii = ltSwapData.Count; i < ii; ++i)
            {
                // The slot index doubles as the mini button index, so a group list with more than
                // four entries would run past m_lShangZhenSkill.
                if (ltSwapData[i] != 0)
                {
                    SkillData data = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(ltSwapData[i]);
                    m_lShangZhenSkill[i].SetData(data);
                }

            }
        }
        /// <summary>
        /// Draws the right panel for m_aCurSelectSkill and sets m_nCurShowSN to it; it throws if no
        /// card is selected. Unlike SetRightData_2, it takes the level for the cost lookup from the
        /// card's nLv instead of GameData.
        /// </summary>
        private void SetRightInitData()
        {
            m_nCurShowSN = m_aCurSelectSkill.m_nSN;
            SkillData m_aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(m_aCurSelectSkill.m_nSN);
            m_aCurSkill_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(m_aSkillData.SkillIconPath);
            m_aCurSkill_Name.text = m_aSkillData.m_strSkillName;
            m_aCurSkill_CD.text = m_aSkillData.m_fCD.ToString() + "s";
            m_aCurSkill_NengLiang.text = m_aSkillData.m_nMagicCost.ToString();
            m_aCurSkill_XiangXiJiNengMiaoShu.text = MyTools.GetSkillDescribe(m_aSkillData, Singleton<GameData>.Instance.GetSkillLvBySN(m_aSkillData.m_nSN));
            m_aCurSkill_CuLueJINengMiaoShu.text = MyTools.GetSkillShortDescribe(m_aSkillData, Singleton<GameData>.Instance.GetSkillLvBySN(m_aSkillData.m_nSN));

            //等级升级数据
            List<float> ltShengJiNeed = Singleton<GameData>.Instance.GetSkillUpNeedGoldAndCardByLvAndQua(m_aCurSelectSkill.nLv, m_aSkillData.m_eQuality);

            m_aCurSkill_ShengJiNeedGold.text = ltShengJiNeed[0].ToString();
            //小卡牌碎片个数        
            m_aCurSkill_CardNumber.text = (Singleton<GameData>.Instance.GetSkillCardNumBySN(m_aCurSelectSkill.m_nSN)).ToString() + "/" + ltShengJiNeed[1].ToString();
            // The shard count is divided by the float need, so a count of 3 against a need of 12
            // sets the slider to 0.25.
            m_aCurSkill_NumSlider.value = Singleton<GameData>.Instance.GetSkillCardNumBySN(m_aCurSelectSkill.m_nSN) / ltShengJiNeed[1];
            SetCurSkill_ButtonShangZhenInteractable();
            SetCurSkill_ButtonShengJiOrTuPoActive();
            SetTianFuData();
        }
        /// <summary>
        /// Same ShengJi/TuPo rule as SetCurSkill_ButtonShengJiOrTuPoActive_2, but the level is read
        /// from m_aCurSelectSkill.nLv.
        /// </summary>
        private void SetCurSkill_ButtonShengJiOrTuPoActive()
        {
            m_aCurSkill_ButtonShengJi.gameObject.SetActive(true);
            m_aCurSkill_ButtonTuPo.gameObject.SetActive(false);

            for (int i = 0, length = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.NeedBreakSkillLv.Count; i < length; i++)
            {
                if (m_aCurSelectSkill.nLv == Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.NeedBreakSkillLv[i] &&
                    i == Singleton<GameData>.Instance.GetSkillBreakLvBySN(m_aCurSelectSkill.m_nSN))
                {
                    m_aCurSkill_ButtonShengJi.gameObject.SetActive(false);
                    m_aCurSkill_ButtonTuPo.gameObject.SetActive(true);
                    break;
                }
            }
        }
        /// <summary>
        /// Returns at the first slot holding the selected SN, disabling ShangZhen; with no match,
        /// it enables it.
        /// </summary>
        public void SetCurSkill_ButtonShangZhenInteractable()
        {
            List<int> ltSwapData = Singleton<GameData>.Instance.GetCurSelectSkill();
            foreach (var item in ltSwapData)
            {
                if (item == m_aCurSelectSkill.m_nSN)
                {
                    m_aCurSkill_ButtonShangZhen.interactable = false;
                    return;
                }
            }
            m_aCurSkill_ButtonShangZhen.interactable = true;

        }

        /// <summary>
        /// Sets totalCount and the data array, and reassigns the add and delete callbacks on every
        /// call. With bRefill true the cells are rebuilt from item 0; with false, RefreshCells
        /// redraws the existing cells with the new data.
        /// </summary>
        private void SetLoopScrollData(List<SkillCardData> arr, bool bRefill)
        {
            m_aLoopScrollSkillCard.totalCount = arr.Count;
            // ToArray takes a snapshot, so later changes to m_ltCurShowSkillCardData reach the
            // scroll only through another call here.
            m_aLoopScrollSkillCard.SetObjectsToFill(arr.ToArray(), new System.Action<Transform, object, int>(OnSetScrollCellContent));
            m_aLoopScrollSkillCard.OnAddNewItemEvent = OnAddNewItemEvent;
            m_aLoopScrollSkillCard.OnDelItemEvent = OnDelItemEvent;
            if (bRefill)
            {
                m_aLoopScrollSkillCard.RefillCells(0);
            }
            else
            {
                m_aLoopScrollSkillCard.RefreshCells();
            }
        }

        /// <summary>
        /// Removing the entry keeps mapLoopItem matched to the cells that still exist.
        /// </summary>
        private void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Remove(aObj.name);
            }
        }

        /// <summary>
        /// Wraps a new cell and routes its four card events to this class. An existing name is
        /// overwritten, so the latest wrapper for that cell name is the one that gets filled.
        /// </summary>
        private void OnAddNewItemEvent(GameObject aObj)
        {
            // The wrapper is built from the cell's transform.
            HotFixSkillCardButton aSkillCardButton = new HotFixSkillCardButton(aObj.transform);
            aSkillCardButton.OnClickShangZhenButtonEvent = OnClickShangZhenButtonEvent;
            aSkillCardButton.OnClickHotFixSkillCardButtonEvent = OnClickHotFixSkillCardButtonEvent;
            aSkillCardButton.OnShengJiClickEvent = OnShengJiClickEvent;
            aSkillCardButton.OnTuPoClickEvent = OnTuPoClickEvent;
            if (!mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Add(aObj.name, aSkillCardButton);
            }
            else
            {
                mapLoopItem[aObj.name] = aSkillCardButton;
            }

        }

        /// <summary>
        /// Opens the upgrade window first and then hands it the SN.
        /// </summary>
        private void OnTuPoClickEvent(int obj)
        {
            m_aHotFixSkillUpgradeUILogic.Open();
            m_aHotFixSkillUpgradeUILogic.SetData(obj);

        }

        /// <summary>
        /// Blocks leveling when the level is at or above nSkillMaxLv from GetCurDesignWordLv.
        /// Otherwise it reads the cost row for the skill's quality at index nLv − 1, with m_nValue
        /// as gold and m_nKey as cards; for example, an E_Quality_Xi skill at level 3 reads entry 2
        /// of the Xi list. If both cards and gold suffice, it levels up, subtracts both, saves,
        /// rebuilds the list and panel and updates the gold text. Otherwise it opens a message box.
        /// </summary>
        private void OnShengJiClickEvent(SkillData a)
        {
            int nLv = Singleton<GameData>.Instance.GetSkillLvBySN(a.m_nSN);
            DesignWordLvData m_aCurDesignWordLvData = Singleton<GameRunTimeData>.Instance.GetCurDesignWordLv();
            if (Singleton<GameData>.Instance.GetSkillLvBySN(a.m_nSN) >= m_aCurDesignWordLvData.nSkillMaxLv)
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne("侬晓得世界等级是什么伐？不晓得就去点点首页的左上角好伐？");
                return;
            }

            // A quality outside the four cases leaves both needs at 0, so the check below passes
            // for any card count and gold.
            float nNeedGold = 0;
            float nNeedCard = 0;
            switch (a.m_eQuality)
            {
                case T_Quality.E_Quality_Pu:
                    // A level of 0 would read index −1 and throw.
                    nNeedGold = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1PuTongSkillLvUpCardNumAndGold[nLv - 1].m_nValue;
                    nNeedCard = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1PuTongSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                    break;
                case T_Quality.E_Quality_Xi:
                    nNeedGold = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1XiYouSkillLvUpCardNumAndGold[nLv - 1].m_nValue;
                    nNeedCard = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1XiYouSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                    break;
                case T_Quality.E_Quality_Shi:
                    nNeedGold = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ShiShiSkillLvUpCardNumAndGold[nLv - 1].m_nValue;
                    nNeedCard = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ShiShiSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                    break;
                case T_Quality.E_Quality_Chuan:
                    nNeedGold = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ChuanShuoSkillLvUpCardNumAndGold[nLv - 1].m_nValue;
                    nNeedCard = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ChuanShuoSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                    break;
                default:
                    break;
            }
            // Both counts must meet the needs; the float comparison means fractional needs are
            // compared as they are.
            if (Singleton<GameData>.Instance.GetSkillCardNumBySN(a.m_nSN) >= nNeedCard && Singleton<GameData>.Instance.GoldNum >= nNeedGold)
            {
                Singleton<GameData>.Instance.AddSkillLvUp(a.m_nSN, nLv);
                // The needs are truncated to int before they are subtracted.
                Singleton<GameData>.Instance.SubSkillCardNumBySn(a.m_nSN, (int)nNeedCard);
                Singleton<GameData>.Instance.SubGoldNum((int)nNeedGold);
                Singleton<GameData>.Instance.SavePlayerData(true);
                InitSkillItemData(m_eskilltype);
                SetLoopScrollData(m_ltCurShowSkillCardData, false);
                SetRightInitData();
                m_aJinBi_Text.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);
                Singleton<GameData>.Instance.SavePlayerData(true);
            }
            else
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne("你自己缺点啥心里没数是嘛？");
            }

        }


        /// <summary>
        /// Selects a clicked card. It hides the old highlight, moves the highlight image to a fixed
        /// local position, calls SetAsLastSibling so the image draws above its siblings, and shows
        /// it. SetRightInitData repeats the ShangZhen check and the TianFu rebuild, so those two
        /// steps run twice per click.
        /// </summary>
        private void OnClickHotFixSkillCardButtonEvent(HotFixSkillCardButton obj)
        {
            List<int> ltSwapData = Singleton<GameData>.Instance.GetCurSelectSkill();
            if (m_aCurSelectSkill != null)
            {
                m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(false);

            }
            m_aCurSelectSkill = obj;
            m_aCurSelectSkill.m_aSkillCard_SelectImage.transform.localPosition = new Vector3(3.3f, -57.0f, 0.0f);
            m_aCurSelectSkill.m_aSkillCard_SelectImage.transform.SetAsLastSibling();
            m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(true);
            SkillData m_aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(m_aCurSelectSkill.m_nSN);

            SetCurSkill_ButtonShangZhenInteractable();
            SetTianFuData();
            SetRightInitData();
        }


        /// <summary>
        /// The selected card's slots, or the first shown card's when nothing is selected.
        /// </summary>
        private void SetTianFuData()
        {
            // With no selection this falls back to the first shown card, and an empty card list
            // then throws.
            int nSN = m_aCurSelectSkill != null ? m_aCurSelectSkill.m_nSN : m_ltCurShowSkillCardData[0].nSN;
            SkillData m_aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN);

            T_Random_SkillType aSkillType = m_aSkillData.ltRandom_SkillType[0];
            int nScilltBreakLv = Singleton<GameData>.Instance.GetSkillBreakLvBySN(nSN);
            List<SubTalentData> ltlls = Singleton<GameData>.Instance.GetTalentDataBySkillSN(nSN);
            int nnum = Singleton<GameData>.Instance.GetCurrentSoltNumBySN_AND_BreakLv(nSN, nScilltBreakLv);

            foreach (var item in m_lHotFixCurSkillTianFuItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);
            }
            m_lHotFixCurSkillTianFuItem.Clear();
            //已经解锁的天赋数量
            for (int i = 0; i < nnum; i++)
            {
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/CurSkill_TianFuItem.prefab", m_aCurSkill_Content.transform);
                HotFixCurSkillTianFuItem aHotFixCurSkillTianFuItem = new HotFixCurSkillTianFuItem(aObj.transform);
                m_lHotFixCurSkillTianFuItem.Add(aHotFixCurSkillTianFuItem);
                DesignTalentData m_aTalentData = null;
                if (ltlls != null)
                {
                    if (ltlls.Count > i)
                    {
                        m_aTalentData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.E_Design_Talent, ltlls[i].nTalentSN);
                    }
                }

                if (m_aTalentData != null)
                {
                    T_Quality eQuality = m_aTalentData.eQuality;
                    string aAoCaoPath = GetAoCaoPath(aSkillType, eQuality);
                    string aBaoShiPath = GetBaoShiPath(aSkillType, eQuality);
                    aHotFixCurSkillTianFuItem.SetData(aAoCaoPath, aBaoShiPath, m_aTalentData.strShowName, m_aTalentData.m_nSN, nSN);
                }
                else
                {
                    string aAoCaoPath = GetAoCaoPath(aSkillType, T_Quality.E_Quality_Pu);
                    aHotFixCurSkillTianFuItem.SetData(aAoCaoPath);
                }

            }
            //未解锁的天赋数量
            int nnum2 = m_aSkillData.nSoltMaxNum - nnum;
            for (int i = 0; i < nnum2; i++)
            {
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_skillui/CurSkill_TianFuItem.prefab", m_aCurSkill_Content.transform);
                HotFixCurSkillTianFuItem aHotFixCurSkillTianFuItem = new HotFixCurSkillTianFuItem(aObj.transform);
                m_lHotFixCurSkillTianFuItem.Add(aHotFixCurSkillTianFuItem);

                aHotFixCurSkillTianFuItem.SetData();
            }

        }
        /// <summary>
        /// Returns the gem sprite path: the base path plus a digit for the talent quality, with Pu
        /// 1, Xi 2, Shi 3 and Chuan 4, the same for each of the four types. Example: ShangHai with
        /// Shi gives the base path plus "3". Any other type logs an error and returns the base path
        /// with no digit, and a quality outside the four also returns it with no digit.
        /// </summary>
        private string GetBaoShiPath(T_Random_SkillType aSkillLp, T_Quality aTalentQua)
        {
            string aBaoShiPath = "Assets/Art/pgbundle/Altas/package_altascommone1new/Commone1.spriteatlas:tian_fu";
            switch (aSkillLp)
            {
                case T_Random_SkillType.None:
                    aBaoShiPath = aBaoShiPath + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.E_Quality_Pu:
                            aBaoShiPath = aBaoShiPath + "1";
                            break;
                        case T_Quality.E_Quality_Xi:
                            aBaoShiPath = aBaoShiPath + "2";
                            break;
                        case T_Quality.E_Quality_Shi:
                            aBaoShiPath = aBaoShiPath + "3";
                            break;
                        case T_Quality.E_Quality_Chuan:
                            aBaoShiPath = aBaoShiPath + "4";
                            break;
                        default:
                            break;
                    }
                    break;
                case T_Random_SkillType.ShangHai:
                    aBaoShiPath = aBaoShiPath + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.E_Quality_Pu:
                            aBaoShiPath = aBaoShiPath + "1";
                            break;
                        case T_Quality.E_Quality_Xi:
                            aBaoShiPath = aBaoShiPath + "2";
                            break;
                        case T_Quality.E_Quality_Shi:
                            aBaoShiPath = aBaoShiPath + "3";
                            break;
                        case T_Quality.E_Quality_Chuan:
                            aBaoShiPath = aBaoShiPath + "4";
                            break;
                        default:
                            break;
                    }
                    break;
                case T_Random_SkillType.AddEnergy:
                    aBaoShiPath = aBaoShiPath + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.E_Quality_Pu:
                            aBaoShiPath = aBaoShiPath + "1";
                            break;
                        case T_Quality.E_Quality_Xi:
                            aBaoShiPath = aBaoShiPath + "2";
                            break;
                        case T_Quality.E_Quality_Shi:
                            aBaoShiPath = aBaoShiPath + "3";
                            break;
                        case T_Quality.E_Quality_Chuan:
                            aBaoShiPath = aBaoShiPath + "4";
                            break;
                        default:
                            break;
                    }
                    break;
                case T_Random_SkillType.Summon:
                    aBaoShiPath = aBaoShiPath + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.E_Quality_Pu:
                            aBaoShiPath = aBaoShiPath + "1";
                            break;
                        case T_Quality.E_Quality_Xi:
                            aBaoShiPath = aBaoShiPath + "2";
                            break;
                        case T_Quality.E_Quality_Shi:
                            aBaoShiPath = aBaoShiPath + "3";
                            break;
                        case T_Quality.E_Quality_Chuan:
                            aBaoShiPath = aBaoShiPath + "4";
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    // The fallback still returns a path, so a caller gets the base sprite name
                    // instead of null.
                    MyLog.LogError("此技能不在四个流派之中");
                    break;
            }
            return aBaoShiPath;
        }

        /// <summary>
        /// Same pattern for the frame sprite, except two qualities share each suffix: Pu and Xi add
        /// "1", Shi and Chuan add "2". Example: Summon with Chuan gives the base path plus "2".
        /// </summary>
        private string GetAoCaoPath(T_Random_SkillType aSkillLp, T_Quality aTalentQua)
        {
            string aAoCao = "Assets/Art/pgbundle/Altas/package_altascommone1new/Commone1.spriteatlas:tian_fu_cao";
            switch (aSkillLp)
            {
                case T_Random_SkillType.None:
                    aAoCao = aAoCao + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.E_Quality_Pu:
                        case T_Quality.E_Quality_Xi:
                            aAoCao = aAoCao + "1";
                            break;
                        case T_Quality.E_Quality_Shi:
                        case T_Quality.E_Quality_Chuan:
                            aAoCao = aAoCao + "2";
                            break;
                        default:
                            break;
                    }
                    break;
                case T_Random_SkillType.ShangHai:
                    aAoCao = aAoCao + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.E_Quality_Pu:
                        case T_Quality.E_Quality_Xi:
                            aAoCao = aAoCao + "1";
                            break;
                        case T_Quality.E_Quality_Shi:
                        case T_Quality.E_Quality_Chuan:
                            aAoCao = aAoCao + "2";
                            break;
                        default:
                            break;
                    }
                    break;
                case T_Random_SkillType.AddEnergy:
                    aAoCao = aAoCao + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.E_Quality_Pu:
                        case T_Quality.E_Quality_Xi:
                            aAoCao = aAoCao + "1";
                            break;
                        case T_Quality.E_Quality_Shi:
                        case T_Quality.E_Quality_Chuan:
                            aAoCao = aAoCao + "2";
                            break;
                        default:
                            break;
                    }
                    break;
                case T_Random_SkillType.Summon:
                    aAoCao = aAoCao + "";
                    switch (aTalentQua)
                    {
                        case T_Quality.E_Quality_Pu:
                        case T_Quality.E_Quality_Xi:
                            aAoCao = aAoCao + "1";
                            break;
                        case T_Quality.E_Quality_Shi:
                        case T_Quality.E_Quality_Chuan:
                            aAoCao = aAoCao + "2";
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    MyLog.LogError("此技能不在四个流派之中");
                    break;
            }
            return aAoCao;
        }
        /// <summary>
        /// Picks a loadout slot for the SN. With fewer than four stored entries, the slot is the
        /// next index; otherwise it is the first zero slot, or slot 0 if there is none. If slot 0
        /// is chosen and already filled, the ShangZhen window opens so the player can pick a slot.
        /// Otherwise the mini button is set, the stored list is rebuilt from the four buttons, the
        /// cells are redrawn in place and the data is saved.
        /// </summary>
        private void OnClickShangZhenButtonEvent(int obj)
        {
            List<int> ltSwapData = Singleton<GameData>.Instance.GetCurSelectSkill();

            int n = 0;
            // Examples: stored [4, 6] gives n 2; stored [4, 0, 6, 0] gives n 1; stored [4, 6, 8,
            // 9] has no zero, so n stays 0 and the swap window opens.
            if (ltSwapData.Count < 4)
            {
                n = ltSwapData.Count;
            }
            else
            {
                for (int i = 0; i < ltSwapData.Count; ++i)
                {
                    if (ltSwapData[i] == 0)
                    {
                        n = i;
                        break;
                    }
                }
            }
            // n is 0 both when slot 0 is genuinely free and when a full loadout has no zero, so
            // the mini button's data is what tells the two apart.
            if (n == 0)
            {
                if (m_lShangZhenSkill[n].m_aSkillData != null)
                {
                    //弹开技能换位界面
                    m_aCurSkillGroup_Skill.SetActive(false);
                    // The loadout panel was hidden just before; either window callback shows it
                    // again.
                    m_aHotFixShangZhenUI.Open();
                    m_aHotFixShangZhenUI.SetData(obj);
                    // This uses m_aCurSelectSkill rather than the SN passed in, and it throws if
                    // nothing is selected.
                    m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(false);
                }
                else
                {
                    // Slot 0 is free, so the skill goes there directly.
                    SkillData data = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(obj);
                    m_lShangZhenSkill[n].SetData(data);
                    // Rebuilding from the buttons pads the stored list to four entries, with 0 for
                    // each empty button.
                    ltSwapData.Clear();
                    for (int i = 0; i < m_lShangZhenSkill.Count; ++i)
                    {
                        if (m_lShangZhenSkill[i].m_aSkillData != null)
                        {
                            ltSwapData.Add(m_lShangZhenSkill[i].m_aSkillData.m_nSN);
                        }
                        else
                        {
                            ltSwapData.Add(0);
                        }
                    }

                    // InitSkillItemData is not called because the card data is unchanged; only the
                    // cells are redrawn.
                    SetLoopScrollData(m_ltCurShowSkillCardData, false);
                    SetCurSkill_ButtonShangZhenInteractable();
                    Singleton<GameData>.Instance.SavePlayerData(true);
                }

            }
            else
            {
                SkillData data = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(obj);
                m_lShangZhenSkill[n].SetData(data);
                ltSwapData.Clear();
                for (int i = 0; i < m_lShangZhenSkill.Count; ++i)
                {
                    if (m_lShangZhenSkill[i].m_aSkillData != null)
                    {
                        ltSwapData.Add(m_lShangZhenSkill[i].m_aSkillData.m_nSN);
                    }
                    else
                    {
                        ltSwapData.Add(0);
                    }
                }

                SetLoopScrollData(m_ltCurShowSkillCardData, false);
                SetCurSkill_ButtonShangZhenInteractable();
                Singleton<GameData>.Instance.SavePlayerData(true);
            }

        }

        /// <summary>
        /// Reloads the list with the current filter from the top and clears all four mini buttons,
        /// then fills them from the newly selected group. An SN not found in PlayerSkill yields
        /// null and leaves its button empty. Indexing expects the group to hold at most four
        /// entries.
        /// </summary>
        private void RefreshSelectGroup()
        {
            InitSkillItemData(m_eskilltype);
            SetLoopScrollData(m_ltCurShowSkillCardData, true);

            //围边
            for (int i = 0; i < m_lShangZhenSkill.Count; i++)
            {
                m_lShangZhenSkill[i].SetData(null);

            }

            //填充数据
            for (int i = 0; i < Singleton<GameData>.Instance.GetCurSelectSkill().Count; i++)
            {
                // GetCurSelectSkill is read again on each pass, so it reflects the group index
                // stored just before this method ran.
                int nSN = Singleton<GameData>.Instance.GetCurSelectSkill()[i];
                if (nSN != 0)
                {
                    SkillData data = Singleton<GameRunTimeData>.Instance.PlayerSkill.Find(b => b.m_nSN == nSN);
                    m_lShangZhenSkill[i].SetData(data);
                }
                else
                {
                    m_lShangZhenSkill[i].SetData(null);
                }

            }
        }

        /// <summary>
        /// Forwards the cell's data object and index to its wrapper, if that cell name is
        /// registered.
        /// </summary>
        private void OnSetScrollCellContent(Transform aTran, System.Object a, int idx)
        {
            if (mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(a, idx);
            }
        }

        /// <summary>
        /// Sets the window level to menu and resolves the prefab path from the UI manager using the
        /// key "hotfixskillui".
        /// </summary>
        public override void Init()
        {
            base.Init();
            // The window level is set after base.Init, so this value is the one that stays.
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            this.UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixskillui");
        }
        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// Runs the base close first, then hides the selected card's highlight.
        /// </summary>
        public override void Close()
        {
            base.Close();
            if (m_aCurSelectSkill != null)
            {
                m_aCurSelectSkill.m_aSkillCard_SelectImage.SetActive(false);
            }
        }
        public override void Open()
        {
            base.Open();
        }

    }
}
