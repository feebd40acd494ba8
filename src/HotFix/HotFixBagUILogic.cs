/*
 * Runs the bag (inventory) window. After the prefab loads, InitLoadSucceeObj binds the back
 * button, the three filter toggles, the loop scroll and the detail panel. When a toggle turns on,
 * InitListBagItemData rebuilds m_ltBagItemData from the sorted save data using a filter code, and
 * SetLoopScrollData passes that list to the scroll. The scroll reports each cell it creates or
 * drops through OnAddNewItemEvent and OnDelItemEvent, and mapLoopItem keeps one HotFixBagLoopItem
 * per cell name so that content and clicks reach the right wrapper. A click fills the detail panel
 * through SetSelectItemDataBySN, and OnUIOpen resets the window to the all tab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixBagUILogic : HotFixUIBase
    {
        UnityEngine.UI.Button m_aBag_ButtonBack;
        private LoopScrollRect m_aLoopScrollBag;
        /// <summary>
        /// Holds the rows the scroll currently shows. It is cleared and refilled on every filter
        /// change, and SetLoopScrollData passes the scroll a ToArray copy, so later edits to this
        /// list only show after another SetLoopScrollData call.
        /// </summary>
        List<BagItemData> m_ltBagItemData = new List<BagItemData>();

        private Toggle m_aBag_All;
        private Text m_aAllText;
        private Toggle m_aBag_Prop;
        private Text m_aPropText;
        private Toggle m_aBag_Meterial;
        private Text m_aMeterialText;

        private UnityEngine.UI.Image m_aIcon_Sprite; // 道具图片
        private Text m_aSelectItem_Name; // 名称
        private Text m_aSelectItem_Type; // 类型
        private Text m_aSelectItem_Num; // 数量
        private Text m_aSelectItem_XiangXiMiaoShu; // 详细描述
        private Text m_aSelectItem_CuLveMiaoShu;// 粗略描述

        /// <summary>
        /// Keyed by cell GameObject name, so names must be unique among live cells; a second cell
        /// with an existing name replaces the earlier wrapper.
        /// </summary>
        Dictionary<string, HotFixBagLoopItem> mapLoopItem = new Dictionary<string, HotFixBagLoopItem>();
        private GameObject m_aBag_SelectItem;

        /// <summary>
        /// The fields set here are read by DevInit and the toggle handlers, so this must run before
        /// OnUIOpen.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aBag_ButtonBack = Find("Bag_ButtonBack").GetComponent<UnityEngine.UI.Button>();
            HotFixTools.ButtonAddListener(m_aBag_ButtonBack, OnBag_ButtonBackClick);
            m_aLoopScrollBag = Find("LoopScroll").GetComponent<LoopScrollRect>();

            // 三种导航
            m_aBag_All = Find("Bag_All").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aBag_All, OnBag_AllValueChanged);

            m_aAllText = Find("AllText").GetComponent<Text>();
            m_aBag_Prop = Find("Bag_Prop").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aBag_Prop, OnBag_PropValueChanged);

            m_aPropText = Find("PropText").GetComponent<Text>();
            m_aBag_Meterial = Find("Bag_Meterial").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aBag_Meterial, OnBag_MeterialValueChanged);

            m_aMeterialText = Find("MeterialText").GetComponent<Text>();

            m_aIcon_Sprite = Find("Icon_Sprite").GetComponent<UnityEngine.UI.Image>();
            m_aSelectItem_Name = Find("SelectItem_Name").GetComponent<Text>();
            m_aSelectItem_Type = Find("SelectItem_Type").GetComponent<Text>();
            m_aSelectItem_Num = Find("SelectItem_Num").GetComponent<Text>();
            m_aSelectItem_XiangXiMiaoShu = Find("SelectItem_XiangXiMiaoShu").GetComponent<Text>();
            m_aSelectItem_CuLveMiaoShu = Find("SelectItem_CuLveMiaoShu").GetComponent<Text>();
            m_aBag_SelectItem = Find("Bag_SelectItem").gameObject;
        }

        /// <summary>
        /// Filter code 3 keeps only items whose design data has bMeterial set. The off event only
        /// resets this label's color and leaves the list alone.
        /// </summary>
        void OnBag_MeterialValueChanged(bool arg0)
        {
            if (arg0)
            {
                InitListBagItemData(3);
                SetLoopScrollData(m_ltBagItemData, true);
                m_aMeterialText.color = Color.yellow;
            }
            else
            {
                m_aMeterialText.color = Color.black;
            }
        }

        /// <summary>
        /// Filter code 2 keeps only items whose design data does not have bMeterial set.
        /// </summary>
        void OnBag_PropValueChanged(bool arg0)
        {
            if (arg0)
            {
                InitListBagItemData(2);
                SetLoopScrollData(m_ltBagItemData, true);
                m_aPropText.color = Color.yellow;
            }
            else
            {
                m_aPropText.color = Color.black;
            }
        }

        /// <summary>
        /// Filter code 1 keeps every item that has design data.
        /// </summary>
        void OnBag_AllValueChanged(bool arg0)
        {
            if (arg0)
            {
                InitListBagItemData(1);
                SetLoopScrollData(m_ltBagItemData, true);
                m_aAllText.color = Color.yellow;
            }
            else
            {
                m_aAllText.color = Color.black;
            }
        }

        /// <summary>
        /// totalCount is set before SetObjectsToFill so the scroll sizes itself to the new array.
        /// The add and delete handlers are reassigned on every call. bRefill picks RefillCells,
        /// which rebuilds the cells from the data, or RefreshCells, which rewrites the cells
        /// already there.
        /// </summary>
        void SetLoopScrollData(List<BagItemData> arr, bool bRefill)
        {
            m_aLoopScrollBag.totalCount = arr.Count;
            m_aLoopScrollBag.SetObjectsToFill(arr.ToArray(), OnSetScrollCellContent);
            m_aLoopScrollBag.OnAddNewItemEvent = OnAddNewItemEvent;
            m_aLoopScrollBag.OnDelItemEvent = OnDelItemEvent;

            if (bRefill)
            {
                m_aLoopScrollBag.RefillCells();
            }
            else
            {
                m_aLoopScrollBag.RefreshCells();
            }
        }

        /// <summary>
        /// Drops the wrapper when the scroll releases a cell, so a stale wrapper gets no more
        /// content or clicks.
        /// </summary>
        private void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Remove(aObj.name);
            }
        }

        private void OnAddNewItemEvent(GameObject aObj)
        {
            // Each new cell gets its own wrapper, and its click is routed to the detail panel.
            HotFixBagLoopItem tempHotFixLoopItem = new HotFixBagLoopItem(aObj.transform);
            tempHotFixLoopItem.OnItem_ButtonClickEvent = OnItem_ButtonClickEvent;
            if (!mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Add(aObj.name, tempHotFixLoopItem);
            }
            else
            {
                // If a new object reuses a name that is already mapped, the new wrapper replaces
                // the old one.
                mapLoopItem[aObj.name] = tempHotFixLoopItem;
            }
        }

        private void OnItem_ButtonClickEvent(int sn)
        {
            SetSelectItemDataBySN(sn);
        }

        void SetSelectItemDataBySN(int sn)
        {
            // Icon, descriptions and quality come from design data and the count comes from save
            // data. The icon and both descriptions are written only when non-null, so a null value
            // leaves the previous item's text or sprite showing.
            var pDesignData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.E_ItemData, sn);
            if (pDesignData.IconPath != null)
            {
                m_aIcon_Sprite.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(pDesignData.IconPath);
            }
            m_aSelectItem_Name.text = pDesignData.m_strItemName;
            // Stays empty for any quality other than the four listed, which clears the type label.
            string stype = "";
            switch (pDesignData.m_eQuality)
            {
                case T_Quality.XiYou:
                    stype = string.Format(Localization.Get("IDS_Qua_XiYou"));
                    break;
                case T_Quality.ShiShi:
                    stype = string.Format(Localization.Get("IDS_Qua_ShiShi"));
                    break;
                case T_Quality.ChuanShuo:
                    stype = string.Format(Localization.Get("IDS_Qua_ChuanShuo"));
                    break;
                case T_Quality.ShenHua:
                    stype = string.Format(Localization.Get("IDS_Qua_ShenHua"));
                    break;
                default:
                    break;
            }
            m_aSelectItem_Type.text = stype;

            // Uses the nNum of the first save entry with this sn, or 0 if no entry matches.
            int nNum = 0;
            for (int i = 0; i < Singleton<GameData>.Instance.m_aSaveData.m_ltItemSaveData.Count; i++)
            {
                if (Singleton<GameData>.Instance.m_aSaveData.m_ltItemSaveData[i].nSN == sn)
                {
                    nNum = Singleton<GameData>.Instance.m_aSaveData.m_ltItemSaveData[i].nNum;
                    break;
                }
            }

            m_aSelectItem_Num.text = nNum.ToString();
            if (pDesignData.strDescribe != null)
            {
                m_aSelectItem_XiangXiMiaoShu.text = pDesignData.strDescribe;
            }
            if (pDesignData.strDouBiDescribe != null)
            {
                m_aSelectItem_CuLveMiaoShu.text = pDesignData.strDouBiDescribe;
            }
        }

        /// <summary>
        /// Content goes only to cells that have a wrapper in mapLoopItem; a cell with no wrapper is
        /// left unchanged.
        /// </summary>
        private void OnSetScrollCellContent(Transform aTran, object a, int idx)
        {
            if (mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(a, idx);
            }
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }

        /// <summary>
        /// Setting isOn to true raises the toggle's change event only when the toggle was off, so
        /// the explicit rebuild below covers the case where All was already on. When it was off,
        /// the list is built twice.
        /// </summary>
        void DevInit()
        {
            // 初始化背包 设置道具背景
            m_aBag_All.isOn = true;
            m_aAllText.color = Color.yellow;
            InitListBagItemData(1);
            SetLoopScrollData(m_ltBagItemData, true);
            // The first row is shown in the detail panel only when the filter produced rows. An
            // empty list has already hidden the panel in InitListBagItemData.
            if (m_ltBagItemData.Count > 0)
            {
                SetSelectItemDataBySN(m_ltBagItemData[0].nSN);
            }
            
        }

        /// <summary>
        /// Clears the list first. If SortItemSaveData returns null, the list stays empty and the
        /// detail panel is hidden.
        /// </summary>
        private void InitListBagItemData(int n)
        {
            m_ltBagItemData.Clear();
            List<ItemSaveData> ltTemp = Singleton<GameData>.Instance.SortItemSaveData();
            if (ltTemp == null)
            {
                m_aBag_SelectItem.SetActive(false);
                return;
            }

            for (int i = 0; i < ltTemp.Count; i++)
            {
                // These two SNs are never listed in the bag.
                if (ltTemp[i].nSN == 7020001 || ltTemp[i].nSN == 7020002)
                {
                    continue;
                }
                var pDesignData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.E_ItemData, ltTemp[i].nSN);
                // Save entries that have no design data are skipped.
                if (pDesignData == null)
                {
                    continue;
                }
                // continue inside this switch skips to the next save entry. For example, with n =
                // 2 a material item never reaches the BagItemData below. Codes other than 2 and 3
                // filter nothing.
                switch (n)
                {
                    case 1:

                        break;
                    case 2:
                        if (pDesignData.bMeterial)
                        {
                            continue;
                        }
                        break;
                    case 3:
                        if (!pDesignData.bMeterial)
                        {
                            continue;
                        }
                        break;
                    default:
                        break;
                }
                BagItemData saveData = new BagItemData();
                saveData.nSN = ltTemp[i].nSN;
                saveData.nNum = ltTemp[i].nNum;
                saveData.bNew = ltTemp[i].bNew;

                if (pDesignData.IconPath != null)
                {
                    saveData.sIconPath = pDesignData.IconPath;
                }

                // The frame sprite path gets a digit for the quality, so XiYou becomes
                // "...:Kuang_1" and ShenHua becomes "...:Kuang_4". Any other quality leaves the
                // path ending in "Kuang_" with no digit.
                string iconPath = "Assets/Art/pgbundle/Altas/package_enduinew/Commone1.spriteatlas:Kuang_";
                switch (pDesignData.m_eQuality)
                {
                    case T_Quality.XiYou:
                        iconPath = iconPath + "1";
                        break;
                    case T_Quality.ShiShi:
                        iconPath = iconPath + "2";
                        break;
                    case T_Quality.ChuanShuo:
                        iconPath = iconPath + "3";
                        break;
                    case T_Quality.ShenHua:
                        iconPath = iconPath + "4";
                        break;
                    default:
                        break;
                }
                saveData.sKuangPath = iconPath;
                m_ltBagItemData.Add(saveData);
            }
            // The detail panel is shown only while the current filter has at least one row.
            if (m_ltBagItemData.Count == 0)
            {
                m_aBag_SelectItem.SetActive(false);
            }
            else
            {
                m_aBag_SelectItem.SetActive(true);
            }
        }

        private void OnBag_ButtonBackClick()
        {
            Close();
        }

        /// <summary>
        /// Sets the menu window level and resolves the prefab path from the "hotfixbagui" key.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            this.UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixbagui");
        }
    }
}
