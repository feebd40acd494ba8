/*
 * Runs the level-select window. It shows the saved skill group and its four skill slots, the
 * selected hero icon and progress, and a loop scroll of world and layer rows that opens a reward
 * popup. On open, DevInit turns on the saved group toggle, fills the slots from GameData and calls
 * InitLeft, which builds the rows newest-first and positions the scroll at the saved progress.
 * mapLoopItem tracks each live cell by object name, and dropping a cell destroys the objects held
 * by its wrapper. The jump buttons invoke public Action fields set by the owner before closing,
 * and the start button writes the scene selection into PublicConst and hands off to
 * m_aHotFixLobbyUILogic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    /// <summary>
    /// One scroll row copied from DesignChuangguanLvData: nSN is its design SN, nFirstlv is its
    /// nMainLv and nSecondlv is its nLv.
    /// </summary>
    public class ChuangGuanLvData
    {
        public int nSN;
        public int nFirstlv;
        public int nSecondlv;
    }
    public class HotFixChuangGuanUILogic_2 : HotFixUIBase
    {
        public Button m_aChuangGuan_ButtonBack;

        #region Right

        private UnityEngine.UI.Button m_aButtonTiaoZhuanSkillUI;
        /// <summary>
        /// Set by the owner and may be null. It is invoked just before this window closes.
        /// </summary>
        public Action OnButtonTiaoZhuanSkillUIClickEvent;

        // 技能子组合
        public List<Toggle> m_lSkill_CurSkillGroup = new List<Toggle>();

        // 关卡上阵的技能列表
        public List<HotFixMiniSkillButton> m_lShangZhenSkill = new List<HotFixMiniSkillButton>();

        private UnityEngine.UI.Image m_aIcon_Sprite;
        private UnityEngine.UI.Button m_aButtonTiaoZhuanHeroUI;

        /// <summary>
        /// Despite its name, this is invoked by the hero jump button; the back button only closes
        /// the window.
        /// </summary>
        public Action OnChuangGuan_ButtonBackClickEvent;
        private UnityEngine.UI.Button m_aChuangGuan_ButtonChuangGuan;

        /// <summary>
        /// Must be assigned from outside before the start button is pressed, because
        /// OnStartGameEvent calls into it.
        /// </summary>
        public HotFixLobbyUILogic_2 m_aHotFixLobbyUILogic;

        private Text m_aChuangGuan_WorldLv;
        private Text m_aSuiBianPlay_WorldLv;


        /// <summary>
        /// Rows run from the last design entry to the first, so higher worlds come first.
        /// </summary>
        public List<ChuangGuanLvData> m_ltChuangGuanLvData = new List<ChuangGuanLvData>();

        /// <summary>
        /// Keyed by cell name. Iterating it in OnLoopScrollLevel_ItemValueChanged depends on the
        /// order the map yields its entries.
        /// </summary>
        Dictionary<string, HotFixLevelLvItem> mapLoopItem = new Dictionary<string, HotFixLevelLvItem>();


        #endregion Right

        #region Left

        private Text m_aLevel_TextShiJie;  // 第几世界
        public LoopScrollRect m_aLoopScrollLevel_Item;
        private GameObject m_aChuangGuan_Content;

        #endregion Left

        #region 奖励界面

        // 选择奖励界面
        public HotFixCustomsClearanceReward m_aHotFixCustomsClearanceReward;

        #endregion 奖励界面

        /// <summary>
        /// The toggles are added in order, so list index 0–4 matches the group index saved in
        /// CurSelectSkillGroupIndxe. DevInit indexes this list with that saved value, so it must
        /// stay within 0–4.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aChuangGuan_ButtonBack = Find("ChuangGuan_ButtonBack").GetComponent<UnityEngine.UI.Button>();
            HotFixTools.ButtonAddListener(m_aChuangGuan_ButtonBack, OnChuangGuan_ButtonBackClick);

            m_aButtonTiaoZhuanSkillUI = Find("ButtonTiaoZhuanSkillUI").GetComponent<UnityEngine.UI.Button>();
            HotFixTools.ButtonAddListener(m_aButtonTiaoZhuanSkillUI, OnButtonTiaoZhuanSkillUIClick);

            Toggle tempToggle = Find("CurSkillGroup_1").GetComponent<Toggle>();
            tempToggle.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_1);
            m_lSkill_CurSkillGroup.Add(tempToggle);

            tempToggle = Find("CurSkillGroup_2").GetComponent<Toggle>();
            tempToggle.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_2);
            m_lSkill_CurSkillGroup.Add(tempToggle);

            tempToggle = Find("CurSkillGroup_3").GetComponent<Toggle>();
            tempToggle.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_3);
            m_lSkill_CurSkillGroup.Add(tempToggle);

            tempToggle = Find("CurSkillGroup_4").GetComponent<Toggle>();
            tempToggle.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_4);
            m_lSkill_CurSkillGroup.Add(tempToggle);

            tempToggle = Find("CurSkillGroup_5").GetComponent<Toggle>();
            tempToggle.onValueChanged.AddListener(OnCurSkillGroupValueChangedEvent_5);
            m_lSkill_CurSkillGroup.Add(tempToggle);

            // The four slots are filled by position from the selected group's skill list in
            // SetRightSkillGroupData.
            HotFixMiniSkillButton tempSkillLogic = new HotFixMiniSkillButton(Find("Skill_1_Button"));
            m_lShangZhenSkill.Add(tempSkillLogic);

            tempSkillLogic = new HotFixMiniSkillButton(Find("Skill_2_Button"));
            m_lShangZhenSkill.Add(tempSkillLogic);

            tempSkillLogic = new HotFixMiniSkillButton(Find("Skill_3_Button"));
            m_lShangZhenSkill.Add(tempSkillLogic);

            tempSkillLogic = new HotFixMiniSkillButton(Find("Skill_4_Button"));
            m_lShangZhenSkill.Add(tempSkillLogic);


            m_aIcon_Sprite = Find("Icon_Sprite").GetComponent<UnityEngine.UI.Image>();
            m_aButtonTiaoZhuanHeroUI = Find("ButtonTiaoZhuanHeroUI").GetComponent<UnityEngine.UI.Button>();
            HotFixTools.ButtonAddListener(m_aButtonTiaoZhuanHeroUI, OnButtonTiaoZhuanHeroUIClick);

            m_aChuangGuan_ButtonChuangGuan = Find("ChuangGuan_ButtonChuangGuan").GetComponent<UnityEngine.UI.Button>();
            HotFixTools.ButtonAddListener(m_aChuangGuan_ButtonChuangGuan, OnChuangGuan_ButtonChuangGuanClick);

            m_aChuangGuan_WorldLv = Find("ChuangGuan_WorldLv").GetComponent<Text>();
            m_aSuiBianPlay_WorldLv = Find("SuiBianPlay_WorldLv").GetComponent<Text>();

            m_aLevel_TextShiJie = Find("Level_TextShiJie").GetComponent<Text>(); // 第一世界
            m_aLoopScrollLevel_Item = Find("LoopScroll").GetComponent<LoopScrollRect>();
            // Clearing the listeners first keeps a reload from stacking a second scroll handler.
            m_aLoopScrollLevel_Item.onValueChanged.RemoveAllListeners();
            m_aLoopScrollLevel_Item.onValueChanged.AddListener(OnLoopScrollLevel_ItemValueChanged);
            m_aChuangGuan_Content = Find("ChuangGuan_Content").gameObject;

            // One reward popup is created per load and reused for every detail click with a new
            // sn.
            m_aHotFixCustomsClearanceReward = new HotFixCustomsClearanceReward();
            m_aHotFixCustomsClearanceReward.Init();
        }

        /// <summary>
        /// Sets the world label from the second entry in mapLoopItem's enumeration order, not from
        /// screen position. With fewer than two entries the label is left unchanged.
        /// </summary>
        private void OnLoopScrollLevel_ItemValueChanged(Vector2 arg0)
        {
            // 获取第二个索引
            int index = 0;

            foreach (var item in mapLoopItem)
            {
                if (index == 1)
                {
                    m_aLevel_TextShiJie.text = string.Format("第{0}世界", item.Value.nShiJie);
                    break;
                }
                index++;
            }
        }

        void SetLoopScrollData(List<ChuangGuanLvData> arr, bool bRefill)
        {
            // Same flow as the bag list: set the count, pass an array copy and the content
            // callback, rebind the add and delete handlers, then refill or refresh.
            m_aLoopScrollLevel_Item.totalCount = arr.Count;
            m_aLoopScrollLevel_Item.SetObjectsToFill(arr.ToArray(), OnSetScrollCellContent);
            m_aLoopScrollLevel_Item.OnAddNewItemEvent = OnAddNewItemEvent;
            m_aLoopScrollLevel_Item.OnDelItemEvent = OnDelItemEvent;

            if (bRefill)
            {
                m_aLoopScrollLevel_Item.RefillCells();
            }
            else
            {
                m_aLoopScrollLevel_Item.RefreshCells();
            }
        }

        private void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                // Destroys each object held in the cell's m_ltHotFixGuaiWuItem through
                // ResouceLoadManager before dropping the wrapper, so a released cell leaves none
                // of those objects behind.
                var aLists = mapLoopItem[aObj.name].m_ltHotFixGuaiWuItem;
                for (int i = 0; i < aLists.Count; i++)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(aLists[i].m_aObj);
                }
                aLists.Clear();
                mapLoopItem.Remove(aObj.name);
            }
        }

        private void OnAddNewItemEvent(GameObject aObj)
        {
            // The wrapper's detail button opens the shared reward popup for that row.
            HotFixLevelLvItem tempHotFixLoopItem = new HotFixLevelLvItem(aObj.transform);

            // 设置界面打开关系
            tempHotFixLoopItem.OnItem_ButtonOpenXiangQingUIClickEvent = OnItem_ButtonOpenXiangQingUIClickEvent;

            if (!mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Add(aObj.name, tempHotFixLoopItem);
            }
            else
            {
                // A new object that reuses a mapped name replaces the old wrapper.
                mapLoopItem[aObj.name] = tempHotFixLoopItem;
            }
        }

        private void OnItem_ButtonOpenXiangQingUIClickEvent(int sn)
        {
            // sn is set before Open so the popup reads the row that was clicked.
            m_aHotFixCustomsClearanceReward.sn = sn;
            m_aHotFixCustomsClearanceReward.Open();
        }

        private void OnSetScrollCellContent(Transform aTran, object a, int idx)
        {
            if (mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(a, idx);
            }
        }

        private void OnChuangGuan_ButtonChuangGuanClick()
        {
            // The start button always starts at scene index 0.
            StartGame(0);
        }

        private void StartGame(int nIndex)
        {
            // Expects ltWujingCopeSceneData to contain an entry whose type is
            // E_CopeSceneType_WuJin, because the next line reads from the result of Find.
            PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(a => a.m_eCopeSceneType == T_CopeSceneType.E_CopeSceneType_WuJin);
            PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
            PublicConst.m_nCurCopeSceneIndex = nIndex;
            OnStartGameEvent();
        }

        private void OnStartGameEvent()
        {
            // The lobby starts the game first, and then this window closes.
            m_aHotFixLobbyUILogic.StartGameEvent();
            Close();
        }

        // 角色等级升级回退 全局回退
        private void OnButtonTiaoZhuanHeroUIClick()
        {
            // The hero jump reuses the back-click action field, so the owner's handler on
            // OnChuangGuan_ButtonBackClickEvent runs here.
            OnChuangGuan_ButtonBackClickEvent?.Invoke();
            Close();
        }

        // 装备技能子集合
        private void OnButtonTiaoZhuanSkillUIClick()
        {
            // Lets the owner open the skill window, then closes this one.
            OnButtonTiaoZhuanSkillUIClickEvent?.Invoke();
            Close();
        }

        private void OnChuangGuan_ButtonBackClick()
        {
            // Closes without invoking either owner action.
            Close();
        }

        /// <summary>
        /// Each of the five wrappers forwards its fixed index and recolors its own label, looking
        /// the label up by name on every change.
        /// </summary>
        private void OnCurSkillGroupValueChangedEvent_1(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 0);
            if (temp)
            {
                // The selected group's label is drawn black and a deselected one white.
                Find("Label1").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label1").GetComponent<Text>().color = Color.white;
            }
        }

        private void OnCurSkillGroupValueChangedEvent_2(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 1);
            if (temp)
            {
                Find("Label2").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label2").GetComponent<Text>().color = Color.white;
            }
        }

        private void OnCurSkillGroupValueChangedEvent_3(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 2);
            if (temp)
            {
                Find("Label3").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label3").GetComponent<Text>().color = Color.white;
            }
        }

        private void OnCurSkillGroupValueChangedEvent_4(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 3);
            if (temp)
            {
                Find("Label4").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label4").GetComponent<Text>().color = Color.white;
            }
        }

        private void OnCurSkillGroupValueChangedEvent_5(bool temp)
        {
            OnCurSkillGroupValueChangedEvent(temp, 4);
            if (temp)
            {
                Find("Label5").GetComponent<Text>().color = Color.black;
            }
            else
            {
                Find("Label5").GetComponent<Text>().color = Color.white;
            }
        }

        /// <summary>
        /// Only the on event saves: it stores the index, calls SavePlayerData(true) and refreshes
        /// the slots. The off event of the previously selected toggle does nothing.
        /// </summary>
        private void OnCurSkillGroupValueChangedEvent(bool temp, int i)
        {
            if (temp)
            {
                Singleton<GameData>.Instance.CurSelectSkillGroupIndxe = i;
                Singleton<GameData>.Instance.SavePlayerData(true);
                SetRightSkillGroupData();
            }
        }

        /// <summary>
        /// Clears all four slots first, then fills them by position; an SN of 0 leaves its slot
        /// empty. For example, a list of [1001, 0, 1003] fills slots 0 and 2, and slots 1 and 3
        /// stay empty.
        /// </summary>
        private void SetRightSkillGroupData()
        {
            var temp = Singleton<GameData>.Instance.GetCurSelectSkill();
            for (int i = 0; i < m_lShangZhenSkill.Count; i++)
            {
                m_lShangZhenSkill[i].SetData(null);
            }
            for (int i = 0; i < temp.Count; i++)
            {
                if (temp[i] != 0)
                {
                    var pSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(temp[i]);
                    m_lShangZhenSkill[i].SetData(pSkillData);
                }
            }
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }

        void DevInit()
        {
            // 技能子组合
            m_lSkill_CurSkillGroup[Singleton<GameData>.Instance.CurSelectSkillGroupIndxe].isOn = true;

            SetRightSkillGroupData();

            // The icon comes from the design data of the hero SN stored in the save data.
            m_aIcon_Sprite.sprite = Singleton<UIManager>.Instance.
                SetSpriteFromSpriteAtlas(Singleton<GameRunTimeData>.Instance.
                GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.E_PlayerPawnData, Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN).m_aStrIcon);
            // Shows progress as main level over sub level, for example "3/5".
            m_aChuangGuan_WorldLv.text = Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv.ToString() + "/" + 
                Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nLv.ToString();

            m_aSuiBianPlay_WorldLv.text = string.Format("第{0}世界", Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv);

            // 设置左侧
            InitLeft();
        }

        /// <summary>
        /// 初始化左侧
        /// </summary>
        void InitLeft()
        {
            // Sets the starting world label; OnLoopScrollLevel_ItemValueChanged overwrites it once
            // the list scrolls.
            InitLevel(Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv);
            InitWorldLvAndLayerItem();
            SetLoopScrollData(m_ltChuangGuanLvData, true);

            // cur and old are the row indexes of the current progress and the old progress. Each
            // stays 0 if no row matches.
            int cur = 0;
            int old = 0;

            bool cbStart = false;
            bool obStart = false;
            for (int i = 0; i < m_ltChuangGuanLvData.Count; i++)
            {
                if (!cbStart)
                {
                    if (m_ltChuangGuanLvData[i].nFirstlv == Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv &&
                    m_ltChuangGuanLvData[i].nSecondlv == Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nLv)
                    {
                        cur = i;
                        cbStart = true;
                    }
                }

                if (!obStart)
                {
                    if (m_ltChuangGuanLvData[i].nFirstlv == Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanOldLv.nMainLv &&
                    m_ltChuangGuanLvData[i].nSecondlv == Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanOldLv.nLv)
                    {
                        old = i;
                        obStart = true;
                    }
                }
                // The scan stops once both positions are found.
                if (cbStart && obStart)
                {
                    break;
                }
            }

            // 纠正刷新
            if (old != cur)
            {
                // When progress has moved since the old value, the list is filled from one row
                // before old and then scrolled to one row before cur at speed 100. For example,
                // with rows (2,2),(2,1),(1,2),(1,1), cur at (2,1) and old at (1,2), cur is 1 and
                // old is 2, so it refills at 1 and scrolls to 0.
                m_aLoopScrollLevel_Item.RefillCells(old - 1);
                m_aLoopScrollLevel_Item.SrollToCell(cur - 1, 100f);
            }
            else // 定位刷新
            {
                // With no change, the list is filled starting one row before the current progress.
                m_aLoopScrollLevel_Item.RefillCells(cur - 1);
            }
        }

        #region 设置世界层级展示

        /// <summary>
        /// Walks the design rows backward and keeps those whose nMainLv is at most the saved main
        /// level plus one, so the next world is also listed. For example, with a saved main level
        /// of 2, rows for worlds 1 to 3 are kept in reverse design order.
        /// </summary>
        private void InitWorldLvAndLayerItem()
        {
            m_ltChuangGuanLvData.Clear();
            List<DesignChuangguanLvData> ltData = Singleton<GameRunTimeData>.Instance.m_ltDesignChuangguanLvData;

            for (int i = ltData.Count - 1; i > -1; i--)
            {
                if (ltData[i].nMainLv <= Singleton<GameData>.Instance.m_aSaveData.m_aChuangguanLv.nMainLv + 1)
                {
                    ChuangGuanLvData tempData = new ChuangGuanLvData();
                    tempData.nSN = ltData[i].m_nSN;
                    tempData.nFirstlv = ltData[i].nMainLv;
                    tempData.nSecondlv = ltData[i].nLv;
                    m_ltChuangGuanLvData.Add(tempData);
                }
            }
        }

        #endregion

        private void InitLevel(int lv)
        {
            // Writes the given world number into the left-side world label.
            m_aLevel_TextShiJie.text = string.Format("第{0}世界", lv);
        }

        /// <summary>
        /// Sets the menu window level and resolves the prefab path from the "hotfixchuangguanui"
        /// key.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixchuangguanui");
        }
    }
}
