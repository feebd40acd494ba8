/*
 * Row that shows one attribute's name, its current value and its value after the upgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix
{
    /// <summary>
    /// 技能界限突破 属性 脚本
    /// </summary>
    public class HotFixSkillBreakShuXing : HotFixUICom
    {
        public HotFixSkillBreakShuXing(Transform sTrans) : base(sTrans)
        {
        }

        public Text m_aShuXing_name;

        public Text m_aShuXing_value;

        public Text m_aShuXing_upgradeValue;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aShuXing_name = Find("ShuXing_name").GetComponent<Text>();
            m_aShuXing_value = Find("ShuXing_value").GetComponent<Text>();
            m_aShuXing_upgradeValue = Find("ShuXing_upgradeValue").GetComponent<Text>();
        }

        public void SetData(string strName, bool bShowInitValue, float fInitValue, float fAddValue)
        {
            m_aShuXing_name.text = strName;
            // Only the current value can be hidden; its text is still written, so it is up to date
            // if shown later.
            m_aShuXing_value.gameObject.SetActive(bShowInitValue);
            m_aShuXing_value.text = fInitValue.ToString();
            // The upgraded value is the sum, so 10 and 2.5 give "12.5"; the increase itself is not
            // displayed.
            m_aShuXing_upgradeValue.text = (fInitValue + fAddValue).ToString();
        }
    }
}
