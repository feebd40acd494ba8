/*
 * Builds the first-clear reward panel for one level record. Callers set sn, and each OnUIOpen runs
 * DevInit. DevInit destroys the rows from the last opening, reads the level record and loads one
 * row prefab into Content for each non-empty reward field. Most rows are HotFixHeng lists of SNs,
 * the modules row is a HotFixShu of strings, and two rows appear only on a random draw. A short
 * delayed event then toggles the layout group so the new rows get laid out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
	public class HotFixCustomsClearanceReward :HotFixUIBase
	{
        /// <summary>
        /// Row prefab paths loaded under Content: HotFixHeng rows use sHengPath and HotFixShu rows
        /// use sShuPath.
        /// </summary>
        public string sHengPath = "Assets/Art/pgbundle/UI/package_hotfix_chuangguan/Heng.prefab";
        public string sShuPath = "Assets/Art/pgbundle/UI/package_hotfix_chuangguan/Shu.prefab";


        /// <summary>
        /// Rows created by the last DevInit, kept so the next DevInit can destroy them and their
        /// child items.
        /// </summary>
        public List<HotFixHeng> m_ltHotFixHeng = new List<HotFixHeng>();
        public List<HotFixShu> m_ltHotFixShu = new List<HotFixShu>();
        /// <summary>
        /// Level SN read by DevInit; set it before the window opens.
        /// </summary>
        public int sn;

        public Button m_aReward_ImageBG;

        public GameObject m_aContent;

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aReward_ImageBG = Find("Reward_ImageBG").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aReward_ImageBG, OnReward_ImageBGClick);

            m_aContent = Find("Content").gameObject;
        }
        public override void OnUIOpen()
        {
            base.OnUIOpen();

            DevInit();
        }

        private void DevInit()
        {
            var chuangGuanLvData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignChuangguanLvData>(T_DesignData.E_ChuangGuanLv, sn);


            // A missing record returns before the clearing below, so the rows from the previous
            // opening stay on screen.
            if (chuangGuanLvData == null)
            {
                return;
            }

            // Each row's child items are destroyed as well as the row object. The lists are then
            // emptied so no destroyed object is referenced again.
            for (int i = 0; i < m_ltHotFixHeng.Count; i++)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixHeng[i].m_aObj);
                for (int j = 0; j < m_ltHotFixHeng[i].m_ltHotFixHengItem.Count; j++)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixHeng[i].m_ltHotFixHengItem[j].m_aObj);
                }
                m_ltHotFixHeng[i].m_ltHotFixHengItem.Clear();

            }
            m_ltHotFixHeng.Clear();



            for (int i = 0; i < m_ltHotFixShu.Count; i++)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixShu[i].m_aObj);

                for (int j = 0; j < m_ltHotFixShu[i].m_ltHotFixShuItem.Count; j++)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltHotFixShu[i].m_ltHotFixShuItem[j].m_aObj);
                }
                m_ltHotFixShu[i].m_ltHotFixShuItem.Clear();

            }
            m_ltHotFixShu.Clear();

            // Item and skill rewards share one row. SNs and counts are joined in the same order,
            // so index i pairs them. For ltItemSN [101,102] and ltSkillSN [7], lt is [101,102,7]
            // and ltNum is [itemNum0,itemNum1,skillNum0].
            if (chuangGuanLvData.ltItemSN != null || chuangGuanLvData.ltSkillSN != null)
            {
                var aHotFixHeng = new HotFixHeng(Singleton<ResouceLoadManager>.Instance.LoadObj(sHengPath, m_aContent.transform).transform);


                List<int> lt = new List<int>();
                if (chuangGuanLvData.ltItemSN != null)
                {
                    lt.AddRange(chuangGuanLvData.ltItemSN);


                }
                if (chuangGuanLvData.ltSkillSN != null)
                {
                    lt.AddRange(chuangGuanLvData.ltSkillSN);


                }


                List<int> ltNum = new List<int>();
                // Counts are added under the SN lists' null checks, so ltItemNum and ltSkillNum
                // must be present, and as long as their SN lists, whenever those lists are.
                if (chuangGuanLvData.ltItemSN != null)
                {
                    ltNum.AddRange(chuangGuanLvData.ltItemNum);


                }
                if (chuangGuanLvData.ltSkillSN != null)
                {
                    ltNum.AddRange(chuangGuanLvData.ltSkillNum);


                }


                aHotFixHeng.SetData(string.Format("<color=#FFD700>首次通关奖励</color>"), lt, ltNum);
                m_ltHotFixHeng.Add(aHotFixHeng);
            }

            // One text row per module string.
            if (chuangGuanLvData.ltModularStr != null)
            {
                var aHotFixShu = new HotFixShu(Singleton<ResouceLoadManager>.Instance.LoadObj(sShuPath, m_aContent.transform).transform);
                aHotFixShu.SetData("首次通关解锁模块", chuangGuanLvData.ltModularStr);
                m_ltHotFixShu.Add(aHotFixShu);

            }


            if (chuangGuanLvData.unLockSkill != null)
            {
                var aHotFixHeng = new HotFixHeng(Singleton<ResouceLoadManager>.Instance.LoadObj(sHengPath, m_aContent.transform).transform);
                aHotFixHeng.SetData("首次通关解锁技能", chuangGuanLvData.unLockSkill);
                m_ltHotFixHeng.Add(aHotFixHeng);
            }


            if (chuangGuanLvData.ltRandomUnLockSkillSN != null)
            {
               


                System.Random random3 = new System.Random();
                // NextDouble returns a value in [0,1), and the row is added when the draw is above
                // fSkillP. So fSkillP 0.3 shows it about 70% of the time, and fSkillP 1 never
                // shows it.
                if (chuangGuanLvData.fSkillP < random3.NextDouble())
                {
                    var aHotFixHeng3 = new HotFixHeng(Singleton<ResouceLoadManager>.Instance.LoadObj(sHengPath, m_aContent.transform).transform);
                    aHotFixHeng3.SetData("首次通关解锁随机技能", chuangGuanLvData.ltRandomUnLockSkillSN);
                    m_ltHotFixHeng.Add(aHotFixHeng3);
                }
                

            }




            // Both buff lists are merged into one row with no counts, so HotFixHeng shows 1 for
            // each.
            if (chuangGuanLvData.unLockLowSpBuff != null|| chuangGuanLvData.unLockHSpBuff != null)
            {
                var aHotFixHeng2 = new HotFixHeng(Singleton<ResouceLoadManager>.Instance.LoadObj(sHengPath, m_aContent.transform).transform);

                List<int> lt = new List<int>();
                if (chuangGuanLvData.unLockLowSpBuff != null)
                {
                    lt.AddRange(chuangGuanLvData.unLockLowSpBuff);


                }
                if (chuangGuanLvData.unLockHSpBuff != null)
                {
                    lt.AddRange(chuangGuanLvData.unLockHSpBuff);


                }

                aHotFixHeng2.SetData("首次通关解锁天赋", lt);
                m_ltHotFixHeng.Add(aHotFixHeng2);
            }


            if (chuangGuanLvData.ltGuaiWuSN != null)
            {
                var aHotFixHeng2 = new HotFixHeng(Singleton<ResouceLoadManager>.Instance.LoadObj(sHengPath, m_aContent.transform).transform);
                aHotFixHeng2.SetData("概率遭遇新怪物", chuangGuanLvData.ltGuaiWuSN);
                m_ltHotFixHeng.Add(aHotFixHeng2);
            }


            // The material row follows the same rule as the random skill row, comparing fCaiLiaoP
            // with one draw.
            System.Random random = new System.Random();
            if (chuangGuanLvData.fCaiLiaoP < random.NextDouble())
            {
                List<int> lt = new List<int>();

                // Each of the nCaiLiaoNum picks is drawn independently from the whole material
                // list, so the same SN can appear more than once. With nCaiLiaoNum 0 the row is
                // still added, empty.
                for (int i = 0; i < chuangGuanLvData.nCaiLiaoNum; i++)
                {
                    int index2 = random.Next(0, Singleton<GameRunTimeData>.Instance.m_ltCaiLiaoItemData.Count);

                    lt.Add((Singleton<GameRunTimeData>.Instance.m_ltCaiLiaoItemData[index2].m_nSN));
                }

                var aHotFixHeng3 = new HotFixHeng(Singleton<ResouceLoadManager>.Instance.LoadObj(sHengPath, m_aContent.transform).transform);
                aHotFixHeng3.SetData("掉落材料", lt);
                m_ltHotFixHeng.Add(aHotFixHeng3);
            }




            // Deferred so the layout pass runs after the rows loaded above are under Content.
            AddDelayTimeEvent(test, 0.01f);
        }

        private void test(object a)
        {
            // Disabling and re-enabling the VerticalLayoutGroup makes it recompute positions for
            // the rows that DevInit added.
            m_aContent.GetComponent<VerticalLayoutGroup>().enabled = false;
            m_aContent.GetComponent<VerticalLayoutGroup>().enabled = true;
        }

        #region Button事件
        /// <summary>
        /// 奖励按钮事件
        /// </summary>
        private void OnReward_ImageBGClick()
        {
            Close();
        }
        #endregion

        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;

            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixcustomsclearancerewardui");
        }
    }
}
