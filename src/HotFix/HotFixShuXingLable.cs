/*
 * Shows one attribute row with an icon, a name and a value. SetData prints the value as-is when b
 * is true. Otherwise it shows the value as a whole percentage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixShuXingLable : HotFixUICom
    {
        public Image m_aShuXing_Icon;
        public Text m_aShuXing_Name;
        public Text m_aShuXing_CurValue;
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aShuXing_Icon = Find("ShuXing_Icon").GetComponent<Image>();
            m_aShuXing_Name= Find("ShuXing_Name").GetComponent<Text>();
            m_aShuXing_CurValue= Find("ShuXing_CurValue").GetComponent<Text>();
        }
        public void SetData(string path, string name,float value, bool b)
        {
            m_aShuXing_Icon.sprite= Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(path);
            //设置名称
            m_aShuXing_Name.text = name;
            //设置属性值
            if (b)
            {
                m_aShuXing_CurValue.text = value.ToString();
            }
            else
            {
                // The value is scaled by 100 and formatted with no decimals, so 0.25 becomes "25%"
                // and 1.2 becomes "120%".
                m_aShuXing_CurValue.text = (value * 100).ToString("0")+"%";
            }
        }
        public HotFixShuXingLable(Transform aTrans) : base(aTrans)
        {
        }
    }
}
