/*
 * One monster label row: InitLoadSucceeObj finds Item_GuaiWuText, and SetData writes into it the
 * name that HotFixLevelLvItem passes in.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
	public class HotFixGuaiWuItem : HotFixUICom
	{
        public Text m_aItem_GuaiWuText;

        public void SetData(string sGuaiwuName)
        {
            m_aItem_GuaiWuText.text = sGuaiwuName;
        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aItem_GuaiWuText = Find("Item_GuaiWuText").GetComponent<Text>();
        }


        public HotFixGuaiWuItem(Transform aTrans) : base(aTrans)
        {
        }
    }
}
