/*
 * A bag grid cell view. It binds its child Image, Text and Button components by name when it is
 * constructed. ScrollCellContent receives a BagItemData from the scroll list, caches it, copies
 * its key values into public fields and draws the cell through SetData. A click raises
 * OnItem_ButtonClickEvent with the item SN, clears the item's new flag in GameData and in the
 * cached data, and hides the new badge.
 */
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;
using static CommObjectAttrbuteConfig;

namespace HotFix
{
    /// <summary>
    /// One row of bag data passed into ScrollCellContent as an object; bNew drives the new badge.
    /// </summary>
    public class BagItemData
    {
        public int nSN;
        public string sKuangPath;
        public string sIconPath;
        public int nNum;
        public bool bNew;
    }
    public class HotFixBagLoopItem : HotFixUICom
    {
        public Action<int> OnItem_ButtonClickEvent;
        public Image m_aItem_Kuang;
        public Image m_aItem_Icon;
        public Text m_aItem_Num;
        public GameObject m_aItem_New;
        public Button m_aItem_Button;
        public int nSN;
        public int nNum;
        public string sIconPath;
        private BagItemData m_aItemData;

        /// <summary>
        /// Both paths are resolved as sprites through UIManager's atlas lookup, and the count is
        /// shown as plain digits, for example 12 becomes "12".
        /// </summary>
        public void SetData(string sKuangPath,string sIconPath,int nNum,bool bNew)
        {
            m_aItem_Kuang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sKuangPath);
            m_aItem_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sIconPath);
            m_aItem_Num.text = nNum.ToString();
            if (bNew)
            {
                m_aItem_New.SetActive(true);
            }
            else
            {
                m_aItem_New.SetActive(false);
            }

        }

        /// <summary>
        /// Runs from the HotFixUICom constructor, before this class's constructor body. Each child
        /// must exist under the cell's Transform with exactly these names.
        /// </summary>
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aItem_Kuang = Find("Item_Kuang").GetComponent<Image>();
            m_aItem_Icon = Find("Item_Icon").GetComponent<Image>();
            m_aItem_Num = Find("Item_Num").GetComponent<Text>();
            m_aItem_New = Find("Item_New").gameObject;
            m_aItem_Button = Find("Item_Button").GetComponent<Button>();
            // ButtonAddListener removes earlier script listeners first, so a rebuilt cell never
            // fires the click handler twice.
            HotFixTools.ButtonAddListener(m_aItem_Button, OnItem_ButtonClick);
        }

        void OnItem_ButtonClick()
        {
            // Passes the SN that was stored by the last ScrollCellContent call.
            OnItem_ButtonClickEvent?.Invoke(nSN);
            Singleton<GameData>.Instance.SetItemSaveDataNotNewByItemSN(nSN);
            // Updates the cached row object too, so when the scroll list reuses this data to
            // redraw a cell, the badge stays hidden. ScrollCellContent must have run before a
            // click, or m_aItemData is unset.
            m_aItemData.bNew = false;
            m_aItem_New.SetActive(false);
        }
        public HotFixBagLoopItem(Transform aTrans) : base(aTrans)
        {

        }

        internal void ScrollCellContent(object a, int idx)
        {
            // The list passes its data as object; it is expected to be a BagItemData.
            BagItemData itemData = a as BagItemData;
            m_aItemData = itemData;
            this.nSN = itemData.nSN;
            this.sIconPath = itemData.sIconPath;
            this.nNum = itemData.nNum;
            SetData(itemData.sKuangPath, itemData.sIconPath, itemData.nNum, itemData.bNew);
        }
    }
}
