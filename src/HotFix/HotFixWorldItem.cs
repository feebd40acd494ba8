/*
 * The World window and the row widgets it spawns. HotFixWorldUILogic has two toggled panels: the
 * selected hero's final attributes, and a list of world levels. On each open it destroys every row
 * it spawned before and rebuilds them. The attribute panel gets one HotFixAttributeItem per
 * displayable attribute. The level panel gets one HotFixWorldLvItem per world save record, from
 * the highest level down, plus a blank row at the end. Each level row spawns HotFixWorldItem text
 * lines for that level's caps and attribute bonuses, and HotFixReward_Item icons for its chest,
 * which the player can claim. Every spawned object is kept in a list so that its owner can destroy
 * it later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    /// <summary>
    /// One row in the attribute panel: icon, name and the current value.
    /// </summary>
    public class HotFixAttributeItem : HotFixUICom
    {
        public Image m_aShuXing_Icon;
        public Text m_aShuXing_Name;
        public Text m_aShuXing_CurValue;

        // 写真正的业务 （ 尽量写通用，用来做模板 ）这里写通用
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aShuXing_Icon = Find("ShuXing_Icon").GetComponent<Image>();
            m_aShuXing_Name = Find("ShuXing_Name").GetComponent<Text>();
            m_aShuXing_CurValue = Find("ShuXing_CurValue").GetComponent<Text>();
        }

        /// <summary>
        /// If bValue is true the raw value is shown. If it is false, value is treated as a fraction
        /// and shown as a whole-number percentage.
        /// </summary>
        public void SetData(string path, string name, float value, bool bValue)
        {
            m_aShuXing_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(path);
            m_aShuXing_Name.text = name;
            if (bValue)
            {
                m_aShuXing_CurValue.text = value.ToString();
            }
            else
            {
                // For example, 0.256 becomes 25.6, which the "0" format rounds to "26", shown as
                // "26%"; 0.25 shows as "25%".
                m_aShuXing_CurValue.text = (value * 100f).ToString("0") + "%";
            }
        }

        public HotFixAttributeItem(Transform aTrans) : base(aTrans)
        { }
    }
    /// <summary>
    /// One chest reward entry: an item or skill-card icon with its count.
    /// </summary>
    public class HotFixReward_Item : HotFixUICom
    {
        // 写真正的业务 （ 尽量写通用，用来做模板 ）这里写通用
        private Image m_aReward_Icon;
        private Text m_aReward_Num;
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aReward_Icon = Find("Reward_Icon").GetComponent<Image>();
            m_aReward_Num = Find("Reward_Num").GetComponent<Text>();
        }

        public void SetData(string sIconPath, int nNum)
        {
            m_aReward_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sIconPath);
            m_aReward_Num.text = nNum.ToString();
        }

        public HotFixReward_Item(Transform aTrans) : base(aTrans)
        { }
    }
    /// <summary>
    /// A single line of text describing one thing a world level unlocks.
    /// </summary>
    public class HotFixWorldItem : HotFixUICom
    {
        public Text m_aItem_Text;
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aItem_Text = Find("Item_Text").GetComponent<Text>();
        }
        public void SetData(string a)
        {
            m_aItem_Text.text = a;
        }
        public HotFixWorldItem(Transform aTrans) : base(aTrans)
        { }
    }
    /// <summary>
    /// One world level row: its number, the description lines from NeiRong, and the chest rewards
    /// from Reward.
    /// </summary>
    public class HotFixWorldLvItem : HotFixUICom
    {
        public Text m_aItem_TextLv;
        public Transform m_aItem_Content;
        private Button m_aReward_ButtonBaoXiang;
        public Transform m_aReward_Content;
        /// <summary>
        /// Set by SetData(int); the chest handler uses it to pick which level's rewards to grant.
        /// </summary>
        public int nLv = 1;
        // 写真正的业务 （ 尽量写通用，用来做模板 ）这里写通用
        public string sItemPath = "Assets/Art/pgbundle/UI/package_hotfix_worldui/WorldItem.prefab";
        /// <summary>
        /// InitItem destroys the objects in both lists. Reward clears its own list first, but
        /// NeiRong only appends to this one.
        /// </summary>
        public List<HotFixWorldItem> m_ltHotFixWorldItem = new List<HotFixWorldItem>();
        public List<HotFixReward_Item> m_ltHotFixReward_Item = new List<HotFixReward_Item>();
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aItem_TextLv = Find("Item_TextLv").GetComponent<Text>();
            m_aItem_Content = Find("Item_Content");
            m_aReward_ButtonBaoXiang = Find("Reward_ButtonBaoXiang").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aReward_ButtonBaoXiang, OnReward_ButtonBaoXiangClick);
            m_aReward_Content = Find("Reward_Content");
        }
        /// <summary>
        /// Claims this level's chest. It marks the chest as received in the save, grants each item
        /// and skill card listed for the level, and switches the button off on this row.
        /// </summary>
        void OnReward_ButtonBaoXiangClick()
        {
            Singleton<GameData>.Instance.SetBaoXiangReceiveByWorldLv(nLv);
            DesignWordLvData aDesignWordLv = Singleton<GameRunTimeData>.Instance.GetDesignWordLvDataByLv(nLv);
            // The SN and count lists are read by the same index, so ltItemNum must be at least as
            // long as ltItemSN; the same holds for the skill-card pair below.
            for (int i = 0; i < aDesignWordLv.ltItemSN.Count; i++)
            {
                Singleton<GameData>.Instance.AddItem(aDesignWordLv.ltItemSN[i], aDesignWordLv.ltItemNum[i]);
            }
            for (int i = 0; i < aDesignWordLv.ltSkillCardSN.Count; i++)
            {
                Singleton<GameData>.Instance.AddSkillCardNum(aDesignWordLv.ltSkillCardSN[i], aDesignWordLv.ltSkillCardNum[i]);
            }
            m_aReward_ButtonBaoXiang.interactable = false;
        }
        // 通用这个UI子组件
        public void SetData(int lv)
        {
            nLv = lv;
            m_aItem_TextLv.text = lv.ToString();
            DesignWordLvData aDesignWordLv = Singleton<GameRunTimeData>.Instance.GetDesignWordLvDataByLv(lv);
            NeiRong(lv, aDesignWordLv);

            Reward(lv, aDesignWordLv);
        }

        /// <summary>
        /// Destroys the reward objects from any earlier call before spawning new ones. Items come
        /// first and then skill cards, both from the same prefab, with icons taken from the item
        /// table or the skill-card table.
        /// </summary>
        private void Reward(int lv, DesignWordLvData aDesignWordLv)
        {
            for (int i = 0; i < m_ltHotFixReward_Item.Count; i++)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixReward_Item[i].m_aObj);
            }
            m_ltHotFixReward_Item.Clear();
            for (int i = 0; i < aDesignWordLv.ltItemSN.Count; i++)
            {
                GameObject m_aTempItemObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_worldui/Reward_Item.prefab", m_aReward_Content);
                HotFixReward_Item itemView = new HotFixReward_Item(m_aTempItemObj.transform);
                ItemData aItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.E_DesignItemData, aDesignWordLv.ltItemSN[i]);
                itemView.SetData(aItemData.IconPath, aDesignWordLv.ltItemNum[i]);
                m_ltHotFixReward_Item.Add(itemView);
            }
            for (int i = 0; i < aDesignWordLv.ltSkillCardSN.Count; i++)
            {
                GameObject m_aTempItemObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_worldui/Reward_Item.prefab", m_aReward_Content);
                HotFixReward_Item itemView = new HotFixReward_Item(m_aTempItemObj.transform);
                SkillData aItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_DesignSkillCardData, aDesignWordLv.ltSkillCardSN[i]);
                itemView.SetData(aItemData.SkillIconPath, aDesignWordLv.ltSkillCardNum[i]);
                m_ltHotFixReward_Item.Add(itemView);
            }
        }

        private void NeiRong(int lv, DesignWordLvData aDesignWordLv)
        {
            // m_ltWorldSaveData is indexed by lv - 1. The button is switched off if this chest was
            // already received, or if the row's level is above the current world level. For
            // example, at world level 3 the row for level 5 is off, while the row for level 2
            // stays on if its chest is unclaimed. Nothing here switches the button back on;
            // InitItem loads fresh row prefabs instead.
            if (Singleton<GameData>.Instance.m_aSaveData.m_ltWorldSaveData[lv - 1].bBaoXiangReceive || lv > Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv)
            {
                m_aReward_ButtonBaoXiang.interactable = false;
            }
            // Each cap that is non-zero adds one line, with the cap passed as the first format
            // argument of its localized template. A cap of zero adds no line.
            if (aDesignWordLv.nHeroMaxLv != 0)
            {
                GameObject m_aTempItemObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sItemPath, m_aItem_Content);
                HotFixWorldItem itemView = new HotFixWorldItem(m_aTempItemObj.transform);
                string sStr = Localization.Get("IDS_World_heromaxlv");
                m_ltHotFixWorldItem.Add(itemView);
                itemView.SetData(string.Format(sStr, aDesignWordLv.nHeroMaxLv));
            }
            if (aDesignWordLv.nSkillMaxLv != 0)
            {
                GameObject m_aTempItemObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sItemPath, m_aItem_Content);
                HotFixWorldItem itemView = new HotFixWorldItem(m_aTempItemObj.transform);
                string sStr = Localization.Get("IDS_World_skillmaxlv");
                m_ltHotFixWorldItem.Add(itemView);
                itemView.SetData(string.Format(sStr, aDesignWordLv.nSkillMaxLv));
            }
            if (aDesignWordLv.nChuangGuanMaxLv != 0)
            {
                GameObject m_aTempItemObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sItemPath, m_aItem_Content);
                HotFixWorldItem itemView = new HotFixWorldItem(m_aTempItemObj.transform);
                string sStr = Localization.Get("IDS_World_chuangguanmaxlv");
                m_ltHotFixWorldItem.Add(itemView);
                itemView.SetData(string.Format(sStr, aDesignWordLv.nChuangGuanMaxLv));
            }
            if (aDesignWordLv.nDaLuanDouMaxLv != 0)
            {
                GameObject m_aTempItemObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sItemPath, m_aItem_Content);
                HotFixWorldItem itemView = new HotFixWorldItem(m_aTempItemObj.transform);
                string sStr = Localization.Get("IDS_World_daluandoumaxlv");
                m_ltHotFixWorldItem.Add(itemView);
                itemView.SetData(string.Format(sStr, aDesignWordLv.nDaLuanDouMaxLv));
            }

            // Only the first entry decides whether any bonus lines appear, so ltValue must hold at
            // least one entry. Then every entry becomes a line: ltValue[i] is the first format
            // argument, and the name of attribute ltType[i] is the second.
            if (aDesignWordLv.ltValue[0] != 0)
            {
                for (int i = 0; i < aDesignWordLv.ltValue.Count; i++)
                {
                    GameObject m_aTempItemObj = Singleton<ResouceLoadManager>.Instance.LoadObj(sItemPath, m_aItem_Content);
                    HotFixWorldItem itemView = new HotFixWorldItem(m_aTempItemObj.transform);
                    string sStr = Localization.Get("IDS_World_shuxingvalue");
                    ShowHeroAttributeData aShowHeroAttributeData = MyTools.GetShowHeroAttributeDataByType(aDesignWordLv.ltType[i]);
                    m_ltHotFixWorldItem.Add(itemView);
                    itemView.SetData(string.Format(sStr, aDesignWordLv.ltValue[i], aShowHeroAttributeData.sName));
                }
            }
        }

        /// <summary>
        /// Turns the row into an empty spacer with its level text, chest button and content hidden;
        /// InitItem uses this for the row after the lowest level.
        /// </summary>
        public void SetData()
        {
            m_aItem_TextLv.gameObject.SetActive(false);
            m_aReward_ButtonBaoXiang.gameObject.SetActive(false);
            m_aItem_Content.gameObject.SetActive(false);
        }
        public HotFixWorldLvItem(Transform aTrans) : base(aTrans)
        { }
    }
    /// <summary>
    /// The World window. Each open rebuilds both panels from the current save data.
    /// </summary>
    public class HotFixWorldUILogic : HotFixUIBase
    {
        /// <summary>
        /// 世界界面
        /// </summary>
        private Button m_aWorld_ButtonBack;
        private GameObject m_aWorld_Attribute;
        private Toggle m_aWorld_ToggleAttribute;
        private Text m_aToggleAttribute_Text;
        private GameObject m_aAttribute_Content;
        private GameObject m_aWorld_WorldLv;
        private Toggle m_aWorld_ToggleWorldLv;
        private Text m_aToggleWorldLv_Text;
        private Text m_aTop_TextLv;
        private Text m_aTop_TextEmpiricalValue;
        private Slider m_aTop_SliderEmpiricalValue;
        private GameObject m_aWorldLv_Content;
        private string AttributeItemPath = "Assets/Art/pgbundle/UI/package_hotfix_worldui/Attribute_Item.prefab";
        private List<HotFixAttributeItem> m_ltHotFixAttributeItem = new List<HotFixAttributeItem>();
        private string WorldLvItemPath = "Assets/Art/pgbundle/UI/package_hotfix_worldui/WorldLv_Item.prefab";
        private List<HotFixWorldLvItem> m_ltHotFixWorldLvItem = new List<HotFixWorldLvItem>();

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aWorld_ButtonBack = Find("World_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aWorld_ButtonBack, OnWorld_ButtonBackClick);
            m_aWorld_Attribute = Find("World_Attribute").gameObject;
            m_aWorld_ToggleAttribute = Find("World_ToggleAttribute").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aWorld_ToggleAttribute, OnWorld_ToggleAttributeValueChanged);
            m_aToggleAttribute_Text = Find("ToggleAttribute_Text").GetComponent<Text>();
            m_aAttribute_Content = Find("Attribute_Content").gameObject;
            m_aWorld_WorldLv = Find("World_WorldLv").gameObject;
            m_aWorld_ToggleWorldLv = Find("World_ToggleWorldLv").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aWorld_ToggleWorldLv, OnWorld_ToggleWorldLvValueChanged);
            m_aToggleWorldLv_Text = Find("ToggleWorldLv_Text").GetComponent<Text>();
            m_aTop_TextLv = Find("Top_TextLv").GetComponent<Text>();
            m_aTop_TextEmpiricalValue = Find("Top_TextEmpiricalValue").GetComponent<Text>();
            m_aTop_SliderEmpiricalValue = Find("Top_SliderEmpiricalValue").GetComponent<Slider>();
            m_aWorldLv_Content = Find("WorldLv_Content").gameObject;
        }
        private void OnWorld_ButtonBackClick()
        {
            Close();
        }
        /// <summary>
        /// When the toggle is on, its label turns blue and the attribute panel shows; when off, the
        /// label turns black and the panel hides. The world-level toggle below works the same way.
        /// </summary>
        private void OnWorld_ToggleAttributeValueChanged(bool arg0)
        {
            if (arg0)
            {
                m_aToggleAttribute_Text.color = Color.blue;
                m_aWorld_Attribute.gameObject.SetActive(true);
            }
            else
            {
                m_aToggleAttribute_Text.color = Color.black;
                m_aWorld_Attribute.gameObject.SetActive(false);
            }
        }
        private void OnWorld_ToggleWorldLvValueChanged(bool arg0)
        {
            if (arg0)
            {
                m_aToggleWorldLv_Text.color = Color.blue;
                m_aWorld_WorldLv.gameObject.SetActive(true);
            }
            else
            {
                m_aToggleWorldLv_Text.color = Color.black;
                m_aWorld_WorldLv.gameObject.SetActive(false);
            }
        }
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }
        /// <summary>
        /// Unity's Toggle raises onValueChanged only when isOn actually changes. The label color is
        /// therefore set directly as well, for the case where the attribute toggle was already on.
        /// </summary>
        void DevInit()
        {
            m_aWorld_ToggleAttribute.isOn = true;
            m_aToggleAttribute_Text.color = Color.blue;
            InitAttribute();
            InitWorldLv();
        }

        /// <summary>
        /// The header shows exp against the current level's nMaxExp. For example, nExp 150 and
        /// nMaxExp 600 show "150 / 600" and a slider value of 0.25. The float casts keep integer
        /// division from turning that into 0.
        /// </summary>
        void InitWorldLv()
        {
            WorldSaveData aWorldData = Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData;
            m_aTop_TextLv.text = aWorldData.nLv.ToString();
            m_aTop_TextEmpiricalValue.text = aWorldData.nExp.ToString() + " / " + Singleton<GameRunTimeData>.Instance.GetCurDesignWordLv().nMaxExp.ToString();
            m_aTop_SliderEmpiricalValue.value = (float)aWorldData.nExp / (float)Singleton<GameRunTimeData>.Instance.GetCurDesignWordLv().nMaxExp;
            InitItem();
        }
        /// <summary>
        /// Each old level row's child lines and reward icons are destroyed before the row itself,
        /// and the lists are then cleared.
        /// </summary>
        private void InitItem()
        {
            HotFixWorldLvItem finalItem;
            for (int i = 0; i < m_ltHotFixWorldLvItem.Count; i++)
            {
                for (int j = 0; j < m_ltHotFixWorldLvItem[i].m_ltHotFixWorldItem.Count; j++)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixWorldLvItem[i].m_ltHotFixWorldItem[j].m_aObj);
                }
                for (int j = 0; j < m_ltHotFixWorldLvItem[i].m_ltHotFixReward_Item.Count; j++)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixWorldLvItem[i].m_ltHotFixReward_Item[j].m_aObj);
                }
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixWorldLvItem[i].m_aObj);
                m_ltHotFixWorldLvItem[i].m_ltHotFixReward_Item.Clear();
                m_ltHotFixWorldLvItem[i].m_ltHotFixWorldItem.Clear();
            }
            m_ltHotFixWorldLvItem.Clear();
            // Counts down from the number of world save records to 1, so the highest level is
            // added to the content first.
            for (int i = Singleton<GameData>.Instance.m_aSaveData.m_ltWorldSaveData.Count; i > 0; i--)
            {
                GameObject m_aTempItemObj = Singleton<ResouceLoadManager>.Instance.LoadObj(WorldLvItemPath, m_aWorldLv_Content.transform);
                HotFixWorldLvItem itemView = new HotFixWorldLvItem(m_aTempItemObj.transform);
                itemView.SetData(i);
                m_ltHotFixWorldLvItem.Add(itemView);
            }
            GameObject FinalItem = Singleton<ResouceLoadManager>.Instance.LoadObj(WorldLvItemPath, m_aWorldLv_Content.transform);
            finalItem = new HotFixWorldLvItem(FinalItem.transform);
            finalItem.SetData();
            m_ltHotFixWorldLvItem.Add(finalItem);
            // The content offset grows by 300 for each level between the number of records and the
            // current world level. With 10 records and level 7 it is 900; at the top level it is
            // 0.
            m_aWorldLv_Content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, (Singleton<GameData>.Instance.m_aSaveData.m_ltWorldSaveData.Count - Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv) * 300);
        }

        /// <summary>
        /// Destroys the previous attribute rows, then adds one row per entry in the selected hero's
        /// final attribute dictionary. Types without display data (null) are skipped, and the
        /// dictionary's order sets the row order.
        /// </summary>
        private void InitAttribute()
        {
            for (int i = 0; i < m_ltHotFixAttributeItem.Count; i++)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixAttributeItem[i].m_aObj);
            }
            m_ltHotFixAttributeItem.Clear();
            Dictionary<T_BaseCharacterAttribute, float> ltResult = MyTools.GetHeroAttributeFinalResultByHeroSN(Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN);
            foreach (var item in ltResult)
            {
                ShowHeroAttributeData aShowHeroAttributeData = MyTools.GetShowHeroAttributeDataByType(item.Key);
                if (aShowHeroAttributeData != null)
                {
                    float fValue = item.Value;
                    GameObject m_aTempItemObj = Singleton<ResouceLoadManager>.Instance.LoadObj(AttributeItemPath, m_aAttribute_Content.transform);
                    HotFixAttributeItem itemView = new HotFixAttributeItem(m_aTempItemObj.transform);
                    m_ltHotFixAttributeItem.Add(itemView);
                    itemView.SetData(aShowHeroAttributeData.sIconPath, aShowHeroAttributeData.sName, fValue, aShowHeroAttributeData.bValue);
                }
            }
        }
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixworldui");
        }
    }
}
