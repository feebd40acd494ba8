/*
 * Wraps one cell of the main task list. ScrollCellContent turns a TaskData into a name, a progress
 * fraction and a button state through SetData, and each button click sends the stored serial
 * number to the owner's callbacks. Unlike the daily row, the LingJiang click also passes true.
 * SetData resets every button first because the LoopScrollRect fills the same cell object with
 * different tasks as the list scrolls.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixTaskMainItem : HotFixUICom
    {
        public Action<int, bool> OnItem_ButtonLingJiangClickEvent;
        public Action<int> OnItem_ButtonTiaoZhuanClickEvent;
        public Text m_aItem_Name; //Text
        public Button m_aItem_ButtonLingJiang; //Button
        public Button m_aItem_ButtonTiaoZhuan; //Button
        public Slider m_aItem_Slider; //Slider

        private int sn;
        /// <summary>
        /// The TaskData most recently given by ScrollCellContent.
        /// </summary>
        public TaskData m_aTaskData;

        public void SetData(string sName, float fValue, bool bFinish, int sn, bool bReceive)
        {
            this.sn = sn;
            m_aItem_Name.text = sName;
            m_aItem_Slider.value = fValue;

            // Back to the visible, clickable default before this task's state is applied, so a
            // claimed task's disabled button does not carry over to the next task shown in this
            // cell.
            m_aItem_ButtonLingJiang.gameObject.SetActive(true);
            m_aItem_ButtonTiaoZhuan.gameObject.SetActive(true);
            m_aItem_ButtonLingJiang.interactable = true;

            if (bFinish)
            {
                m_aItem_ButtonLingJiang.gameObject.SetActive(true);
                m_aItem_ButtonTiaoZhuan.gameObject.SetActive(false);
            }
            else
            {
                m_aItem_ButtonLingJiang.gameObject.SetActive(false);
                m_aItem_ButtonTiaoZhuan.gameObject.SetActive(true);
            }

            if (bReceive)
            {
                m_aItem_ButtonLingJiang.interactable = false;
            }
        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aItem_Name = Find("Item_Name").GetComponent<Text>();
            m_aItem_ButtonLingJiang = Find("Item_ButtonLingJiang").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aItem_ButtonLingJiang, OnItem_ButtonLingJiangClick);
            m_aItem_ButtonTiaoZhuan = Find("Item_ButtonTiaoZhuan").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aItem_ButtonTiaoZhuan, OnItem_ButtonTiaoZhuanClick);
            m_aItem_Slider = Find("Item_Slider").GetComponent<Slider>();
        }

        private void OnItem_ButtonTiaoZhuanClick()
        {
            OnItem_ButtonTiaoZhuanClickEvent?.Invoke(sn);
        }

        private void OnItem_ButtonLingJiangClick()
        {
            // The true flag reaches the owner's two-argument handler, which passes it on as the
            // main-task flag when marking the task received.
            OnItem_ButtonLingJiangClickEvent?.Invoke(sn, true);
        }

        public HotFixTaskMainItem(Transform aTrans) : base(aTrans)
        {
        }

        /// <summary>
        /// Expects a TaskData. Progress is the current count over the design data's
        /// nFinishCondition_Count, computed as float, so 3 of 10 gives 0.3 rather than integer 0.
        /// </summary>
        public void ScrollCellContent(object a)
        {
            m_aTaskData = a as TaskData;
            DesignTaskData aTaskData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskData>(T_DesignData.Task, m_aTaskData.sn);
            float fValue = (float)m_aTaskData.m_nCurCount / aTaskData.nFinishCondition_Count;
            SetData(aTaskData.name, fValue, m_aTaskData.bFinish, m_aTaskData.sn, m_aTaskData.bReceive);
        }
    }
}
