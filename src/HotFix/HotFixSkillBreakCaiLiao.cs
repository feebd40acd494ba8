/*
 * Row that shows one material's icon, its name and how many are owned against how many are needed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix
{
    public class HotFixSkillBreakCaiLiao : HotFixUICom
    {
        public HotFixSkillBreakCaiLiao(Transform sTrans) : base(sTrans)
        {
        }

        public Image m_aCaiLiao_Icon;

        public Text m_aCaiLiao_Name;

        public Text m_aCaiLiao_num;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aCaiLiao_Icon = Find("CaiLiao_Icon").GetComponent<Image>();
            m_aCaiLiao_Name = Find("CaiLiao_Name").GetComponent<Text>();
            m_aCaiLiao_num = Find("CaiLiao_num").GetComponent<Text>();
        }

        public void SetData(string sName, int nHave, int nNeed, Image iIcon = null)
        {
            m_aCaiLiao_Name.text = sName;
            // Written as "have/need", so 3 owned of 5 needed reads "3/5".
            m_aCaiLiao_num.text = nHave + "/" + nNeed;
            // Without an icon argument the earlier sprite remains; otherwise the sprite is taken
            // from the given Image.
            if (null != iIcon)
            {
                m_aCaiLiao_Icon.sprite = iIcon.sprite;
            }
        }
    }
}
