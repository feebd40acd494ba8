/*
 * The shrine window lists one row per shrine save record in a LoopScrollRect. On each open,
 * DevInit rebuilds ltTempleData from the save's ltTempleSaveData, keeping only serial numbers, and
 * hands it to the scroll. The scroll reports each row object it creates through OnAddNewItemEvent,
 * which wraps the row in a HotFixTempleItem stored in mapLoopItem under the object's name.
 * OnSetScrollCellContent later finds that wrapper by name to bind a data entry, and OnDelItemEvent
 * drops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    /// <summary>
    /// Carries only a shrine's serial number; each row looks up the design and save data itself.
    /// </summary>
    public class TempleData
    {
        public int nSN = 0;
    }
    public class HotFixTempleUILogic : HotFixUIBase
    {
        public List<TempleData> ltTempleData = new List<TempleData>();
        public Button aTemple_ButtonBack;
        public LoopScrollRect aTemple_LoopScroll;

        /// <summary>
        /// Keyed by GameObject name, so row objects that are alive at the same time need distinct
        /// names or they share one entry.
        /// </summary>
        private Dictionary<string, HotFixTempleItem> mapLoopItem = new Dictionary<string, HotFixTempleItem>();

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            aTemple_LoopScroll = Find("Temple_LoopScroll").GetComponent<LoopScrollRect>();
            aTemple_ButtonBack = Find("Temple_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aTemple_ButtonBack, OnTemple_ButtonBackClick);
        }
        void OnTemple_ButtonBackClick()
        {
            Close();
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }

        void DevInit()
        {
            SetTempleData();
            SetLoopScrollData(ltTempleData);
        }

        void SetTempleData()
        {
            List<TempleSaveData> aLt = Singleton<GameData>.Instance.m_aSaveData.ltTempleSaveData;
            // Cleared first so that reopening the window does not add each shrine a second time.
            ltTempleData.Clear();

            for (int i = 0; i < aLt.Count; i++)
            {
                TempleData aData = new TempleData();
                aData.nSN = aLt[i].nSN;
                ltTempleData.Add(aData);
            }
        }
        void SetLoopScrollData(List<TempleData> arr, bool bRefill = true)
        {
            aTemple_LoopScroll.totalCount = arr.Count;
            aTemple_LoopScroll.SetObjectsToFill(arr.ToArray(), OnSetScrollCellContent);
            // Both handlers are set before RefillCells runs, so the rows created by the refill are
            // wrapped before content is bound to them.
            aTemple_LoopScroll.OnAddNewItemEvent = OnAddNewItemEvent;
            aTemple_LoopScroll.OnDelItemEvent = OnDelItemEvent;
            // DevInit keeps the default true, which rebuilds the cells; false only refreshes the
            // cells that already exist.
            if (bRefill)
                aTemple_LoopScroll.RefillCells();
            else
                aTemple_LoopScroll.RefreshCells();
        }
        // 删除回调
        void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Remove(aObj.name);
            }
        }
        //新生成的Item回调
        void OnAddNewItemEvent(GameObject aObj)
        {
            HotFixTempleItem aItem = new HotFixTempleItem(aObj.transform);
            // A new object with a name already in the map replaces the old wrapper.
            if (!mapLoopItem.ContainsKey(aObj.name))
                mapLoopItem.Add(aObj.name, aItem);
            else
                mapLoopItem[aObj.name] = aItem;
        }
        //滚动组件生成回调
        void OnSetScrollCellContent(Transform aTran, System.Object arg2, int arg3)
        {
            // A row with no wrapper is skipped silently and keeps its old content.
            if (mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(arg2);
            }
        }
        //读表之后尽量不要写代码
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixtempleui");
        }
    }

}
