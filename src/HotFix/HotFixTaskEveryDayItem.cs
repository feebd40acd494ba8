/*
 * Wraps one daily task row. InitLoadSucceeObj binds the name text, progress slider and two
 * buttons, and SetData fills them and stores the task serial number. Each button click hands that
 * stored number to the matching owner callback. The owner assigns the two Action fields after
 * construction, and a click with none assigned does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixTaskEveryDayItem : HotFixUICom
    {
        public Action<int> OnItem_ButtonLingJiangClickEvent;
        public Action<int> OnItem_ButtonTiaoZhuanClickEvent;
        public Text m_aItem_Name; //Text
        public Button m_aItem_ButtonLingJiang; //Button
        public Button m_aItem_ButtonTiaoZhuan; //Button
        public Slider m_aItem_Slider; //Slider

        private int sn;
        /// <summary>
        /// A finished task shows only the LingJiang button and an unfinished one only the TiaoZhuan
        /// button; bReceive also disables LingJiang. fValue goes straight to the slider, which
        /// clamps it to its range; 3 of 10 arrives as 0.3.
        /// </summary>
        public void SetData(string sName, float fValue, bool bFinish, int sn, bool bReceive)
        {
            this.sn = sn;
            m_aItem_Name.text = sName;
            m_aItem_Slider.value = fValue;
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
            // Passes the serial number stored by the latest SetData, so a row reports the task it
            // currently shows.
            OnItem_ButtonTiaoZhuanClickEvent?.Invoke(sn);
        }

        private void OnItem_ButtonLingJiangClick()
        {
            OnItem_ButtonLingJiangClickEvent?.Invoke(sn);
        }

        public HotFixTaskEveryDayItem(Transform aTrans) : base(aTrans)
        {
        }

    }
}
