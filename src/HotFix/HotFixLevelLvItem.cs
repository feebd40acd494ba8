/*
 * One row of the level list. ScrollCellContent takes the row's ChuangGuanLvData, stores its SN and
 * index and calls SetData. SetData writes the two level labels and adds one monster label for each
 * monster SN of the matching level record. The button reports this row's SN through
 * OnItem_ButtonOpenXiangQingUIClickEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
	public class HotFixLevelLvItem : HotFixUICom
	{
        public int nSN;
        public int nIdx;
        public int nShiJie;

        public Text m_aItem_TextShiJie;
        public Text m_aItem_TextCeng;
        public GameObject m_aGuaiWu_Content;
        public Button m_aItem_ButtonOpenXiangQingUI;



        /// <summary>
        /// Receives nSN, not nIdx, so handlers look the level up by SN.
        /// </summary>
        public Action<int> OnItem_ButtonOpenXiangQingUIClickEvent;
        public List<HotFixGuaiWuItem> m_ltHotFixGuaiWuItem = new List<HotFixGuaiWuItem>();

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aItem_TextShiJie = Find("Item_TextShiJie").GetComponent<Text>();
            m_aItem_TextCeng = Find("Item_TextCeng").GetComponent<Text>();
            m_aGuaiWu_Content = Find("GuaiWu_Content").gameObject;
            m_aItem_ButtonOpenXiangQingUI = Find("Item_ButtonOpenXiangQingUI").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aItem_ButtonOpenXiangQingUI, OnItem_ButtonOpenXiangQingUIClick);
        }

        #region Button事件
        private void OnItem_ButtonOpenXiangQingUIClick()
        {
            OnItem_ButtonOpenXiangQingUIClickEvent?.Invoke(nSN);
        }
        #endregion
        /// <summary>
        /// nSN must already be set, which ScrollCellContent does first. The monster rows of an
        /// earlier fill are removed first.
        /// </summary>
        public void SetData(int nShiJie,int nCeng)
        {
            this.nShiJie = nShiJie;
            foreach (var aItem in m_ltHotFixGuaiWuItem)
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aItem.m_aObj);
            m_ltHotFixGuaiWuItem.Clear();

            // nCeng is only shown, while nShiJie is also kept in the field.
            m_aItem_TextShiJie.text = string.Format("第{0}世界", nShiJie);
            m_aItem_TextCeng.text = string.Format("第{0}层", nCeng);

            // The record is first found in the runtime list and then fetched by SN, and the break
            // means only the first match is used. An SN that is not in the list leaves the monster
            // area empty.
            var ss = Singleton<GameRunTimeData>.Instance.m_ltDesignChuangguanLvData;

            for (int i = 0; i < ss.Count; i++)
            {
                if (ss[i].m_nSN == nSN)
                {
                    var chuangGuanLvData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignChuangguanLvData>(T_DesignData.E_ChuangGuanLv, ss[i].m_nSN);
                    
                    // ltGuaiWuSN must be non-null for any level shown here, and each SN in it must
                    // exist in the enemy table, since both are used without a check.
                    for (int j = 0; j < chuangGuanLvData.ltGuaiWuSN.Count; j++)
                    {
                        var aHotFixGuaiWuItem = new HotFixGuaiWuItem(Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/GuaiWu_Item.prefab", m_aGuaiWu_Content.transform).transform);

                        DesignEnemyPawnData designEnemyPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.E_DesignEnemyPawnData, chuangGuanLvData.ltGuaiWuSN[j]);

                        aHotFixGuaiWuItem.SetData(designEnemyPawnData.m_strItemName);
                        m_ltHotFixGuaiWuItem.Add(aHotFixGuaiWuItem);
                    }
                    break;
                }
            }
        }

        public HotFixLevelLvItem(Transform aTrans) : base(aTrans)
        {
        }

        public void ScrollCellContent(object a,int idx)
        {
            // nFirstlv and nSecondlv feed the two label formats: 2 and 5 give 第2世界 and 第5层.
            aChuangGuanLvData = a as ChuangGuanLvData;
            nSN = aChuangGuanLvData.nSN;
            nIdx = idx;
            SetData(aChuangGuanLvData.nFirstlv, aChuangGuanLvData.nSecondlv);
        }

        private ChuangGuanLvData aChuangGuanLvData;
    }
    
}
