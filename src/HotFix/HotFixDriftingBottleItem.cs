/*
 * One drifting-bottle entry with an icon, a countdown text and a click button. SetData stores the
 * save record, sets the icon from its design record and computes the remaining time. UpdateTick
 * recomputes that time from the shared save list on each tick, scales the icon as time runs out
 * and reports expiry through TimeOverEvent. A click passes the item itself to
 * OnImageButtonClickEvent.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixDriftingBottleItem:HotFixUICom
    {
        public Action<HotFixDriftingBottleItem> OnImageButtonClickEvent;
        public Action<Transform> TimeOverEvent;

        public DriftingBottleSaveData aDriftingBottleSaveData;

        public Image m_aImage;
        public Text m_aRemainingTime;
        public Button m_aImageButton;

        /// <summary>
        /// Remaining time. It keeps its last value when no save record matches this bottle's
        /// m_nOnlySn.
        /// </summary>
        public TimeSpan m_aTimeSpan;
        public DesignDriftingBottleData m_aDesignDriftingBottleData;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aImage = Find("Image").GetComponent<Image>();
            m_aRemainingTime = Find("Text").GetComponent<Text>();
            m_aImageButton = Find("Image").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aImageButton,OnImageButtonClick);
        }

        #region Button事件
        private void OnImageButtonClick()
        {
            OnImageButtonClickEvent?.Invoke(this);
        }
        #endregion
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);

            // The record is looked up again by m_nOnlySn rather than read from
            // aDriftingBottleSaveData, so the end time comes from the shared list's current entry.
            foreach (var VARIABLE in Singleton<GameData>.Instance.m_aSaveData.m_ltDriftingBottleSaveData)
            {
                if (VARIABLE.m_nOnlySn == aDriftingBottleSaveData.m_nOnlySn)
                {
                    m_aTimeSpan = DateTime.FromBinary(VARIABLE.m_tOverTime) - DateTime.Now;
                }
            }



            // Once the bottle has expired, TimeOverEvent fires on every tick until the owner stops
            // ticking this item, and the countdown text is hidden.
            if (m_aTimeSpan.Ticks <= 0)
            {
                TimeOverEvent?.Invoke(m_aObj);
                m_aRemainingTime.gameObject.SetActive(false);
                return;
            }

            SetScale(m_aTimeSpan,m_aImage.gameObject);


            {
                // Each part loses at most one leading zero: 01:05:09 becomes "1", "5" and "9", and
                // "00" becomes "0". The hh part is the hours component only, without days.
                string strHours = System.Text.RegularExpressions.Regex.Replace(m_aTimeSpan.ToString(@"hh"), "^0?", "");
                string strMinutes = System.Text.RegularExpressions.Regex.Replace(m_aTimeSpan.ToString(@"mm"), "^0?", "");
                string strSeconds = System.Text.RegularExpressions.Regex.Replace(m_aTimeSpan.ToString(@"ss"), "^0?", "");


                m_aRemainingTime.text = string.Format(strHours + "小时" + strMinutes + "分" + strSeconds + "秒");
            }


            
        }


        public void SetScale(TimeSpan time,GameObject a)
        {
            // ss rises as the remaining ticks fall, because a fixed tick count is divided by them.
            // Scale is 0.4 + 0.4 * ss on each axis, set to one once ss passes 1: ss 0.5 gives 0.6,
            // ss 1 gives 0.8, and ss 2 gives 1.
            float ss = (PublicConst.OneHour / 1.5f) / time.Ticks;

            a.transform.localScale = new Vector3(0.4f,0.4f,0.4f) * ss + new Vector3(0.4f, 0.4f, 0.4f);

            if (ss > 1f)
            {
                a.transform.localScale = Vector3.one;
            }
        }

        public void SetData(DriftingBottleSaveData aDriftingBottleSaveData)
        {
            this.aDriftingBottleSaveData = aDriftingBottleSaveData;

            m_aDesignDriftingBottleData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.E_DesignDriftingBottleData, aDriftingBottleSaveData.m_nItemSN);

            if (m_aDesignDriftingBottleData != null)
            {
                m_aImage.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(m_aDesignDriftingBottleData.sPath);
            }

            foreach (var VARIABLE in Singleton<GameData>.Instance.m_aSaveData.m_ltDriftingBottleSaveData)
            {
                if (VARIABLE.m_nOnlySn == aDriftingBottleSaveData.m_nOnlySn)
                {
                    m_aTimeSpan = DateTime.FromBinary(VARIABLE.m_tOverTime) - DateTime.Now;
                }
            }

            // Scaling is skipped for a bottle that has already expired. The countdown text is
            // shown either way, and UpdateTick hides it on expiry.
            if (m_aTimeSpan.Ticks >= 0)
            {
                SetScale(m_aTimeSpan, m_aImage.gameObject);
            }

            m_aRemainingTime.gameObject.SetActive(true);
        }

        public HotFixDriftingBottleItem(Transform aTrans) : base(aTrans)
        {
        }
    }
}
