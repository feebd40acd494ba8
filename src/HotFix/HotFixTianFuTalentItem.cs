/*
 * One talent entry showing a frame, an icon and a name, plus the SN and repeat count that
 * HotFixTianFuItem uses to merge duplicates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix
{
    public class HotFixTianFuTalentItem : HotFixUICom
    {
        public Image m_aTalent_Cao;

        public Image m_aTalent_Icon;

        public Text m_aTalent_Name;

        public HotFixTianFuTalentItem(Transform aTrans) : base(aTrans)
        {

        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aTalent_Cao = Find("Talent_Cao").GetComponent<Image>();
            m_aTalent_Icon = Find("Talent_Icon").GetComponent<Image>();
            m_aTalent_Name = Find("Talent_Name").GetComponent<Text>();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(string caoPath, string iconPath, string name, int sn)
        {
            // Sets the SN and visuals but leaves num untouched; the owning item raises num and
            // rewrites the name text itself.
            m_nSN = sn;
            m_aTalent_Cao.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(caoPath);
            m_aTalent_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(iconPath);
            m_aTalent_Name.text = name;
        }

        public int m_nSN;

        /// <summary>
        /// Starts at 1 for the first occurrence; the owning item appends "×num" to the name from
        /// the second occurrence onward.
        /// </summary>
        public int num = 1;
    }
}
