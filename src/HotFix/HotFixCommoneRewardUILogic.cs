/*
 * Shows a list of reward items. SetData stores the list, and OnUIOpen passes it to DevInit, which
 * replaces any earlier rows with one CommoneItem prefab row per entry. Each row is named from the
 * item design table. OnClickButton only raises OnClickEvent, so whether the window closes is up to
 * the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PGMsg;
using UnityEngine.UI;
namespace HotFix
{
    public class CommoneItemData
    {
        public int nSN;        // 物品的sn
        public int nRelationSN; // 物品与关系表中的sn或者 类型type
        public int nNum;
    }

    
    public class HotFixCommoneRewarUILogic : HotFixUIBase
    {
        private List<CommoneItemData> ltCommoneItemData = new List<CommoneItemData>();

        public Transform m_Content;

        string strPath = "Assets/Art/pgbundle/UI/package_reward/CommoneItem.prefab";
        public System.Action OnClickEvent { get; set; }

        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = Singleton<UIManager>.Instance.GetUIPath("CommoneReward");

        }
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_Content = Find("BG").GetComponent<Transform>();
        }
        /// <summary>
        /// 设置奖励列表
        /// </summary>
        /// <param name="lt"></param>
        public void SetData(List<CommoneItemData> lt)
        {
            // The caller's list is kept by reference, not copied, so changes made to it before
            // OnUIOpen are what gets shown.
            ltCommoneItemData = lt;
        }




        /// <summary>
        /// 关闭界面
        /// </summary>
        private void OnClickEventCb()
        {
            Close();
        }


        #region 生成界面

        public override void OnUIOpen()
        {
            base.OnUIOpen();

            // SetData must be called before the window opens, because the stored list is rendered
            // here.
            DevInit(ltCommoneItemData);
        }
        public override void Close()
        {
            base.Close();
        }


        private List<HotFixCommoneRewardItem> ltCommoneRewardItem = new List<HotFixCommoneRewardItem>();
        /// <summary>
        /// 初始化奖励内容
        /// </summary>
        public void DevInit(List<CommoneItemData> lt)
        {
            // A null list returns before the old rows are destroyed, so rows from the previous
            // showing remain.
            if (lt==null)
            {
                return;
            }

            foreach (var aItem in ltCommoneRewardItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aItem.m_aObj);
            }
            ltCommoneRewardItem.Clear();
            // 遍历复制预设
            for (int i = 0; i < lt.Count; i++)
            {

                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(strPath);
                aObj.transform.SetParent(m_Content, false);
                var aRewardItem = new HotFixCommoneRewardItem(aObj.transform);
                ltCommoneRewardItem.Add(aRewardItem);
                // The row name comes from the ItemData entry for nSN, and the count is nNum
                // unchanged.
                var aItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.E_Data_Item, lt[i].nSN);
                aRewardItem.SetData(aItemData.m_strItemName, lt[i].nNum);
            }
        }
        #endregion

        public void OnClickButton()
        {
            // Nothing happens when no callback is set.
            OnClickEvent?.Invoke();
            
        }
    }
}
