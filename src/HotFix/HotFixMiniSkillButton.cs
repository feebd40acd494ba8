/*
 * Small icon that shows one skill's icon, or hides itself when given no skill.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix
{
    public class HotFixMiniSkillButton : HotFixUICom
    {
        public HotFixMiniSkillButton(Transform sTrans) : base(sTrans)
        {
        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aSkillIcon = this.Find("Image").GetComponent<Image>();
        }

        #region 数据处理

        /// <summary>
        /// 图标
        /// </summary>
        public Image m_aSkillIcon;

        /// <summary>
        /// 按钮
        /// </summary>
        public Button m_aButton;

        /// <summary>
        /// 数据
        /// </summary>
        public SkillData m_aSkillData;

        private int nLv;

        public void SetData(SkillData aSkillData)
        {
            // Stored even when null, so m_aSkillData tells callers whether the button currently
            // holds a skill.
            m_aSkillData = aSkillData;
            if (aSkillData != null)
            {
                m_aSkillIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aSkillData.SkillIconPath);
                // The level is looked up from game data by the skill's SN and kept in nLv.
                nLv = Singleton<GameData>.Instance.GetSkillLvBySN(m_aSkillData.m_nSN);
                m_aSkillIcon.gameObject.SetActive(true);
            }
            else
            {
                // With null the icon object is hidden, and the previous sprite and nLv are left as
                // they were.
                m_aSkillIcon.gameObject.SetActive(false);
            }
        }
        #endregion
    }
}
