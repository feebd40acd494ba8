/*
 * One text cell: InitLoadSucceeObj finds ShuItemText, and SetData writes into it the string that
 * HotFixShu passes in.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
	public class HotFixShuItem : HotFixUICom
	{
        public Text m_aShuItemText;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aShuItemText = Find("ShuItemText").GetComponent<Text>();
        }

        public void SetData(string s)
        {
            m_aShuItemText.text = s;
        }

        public HotFixShuItem(Transform sTrans) : base(sTrans)
        {
        }
    }
}
