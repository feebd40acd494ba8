/*
 * One reward row. InitLoadSucceeObj binds the name and count labels by child name, and SetData
 * writes the given name and the count as decimal text, so 5 shows as "5".
 */
using UnityEngine;
using PGMsg;
using UnityEngine.UI;

namespace HotFix
{
    class HotFixCommoneRewardItem : HotFixUICom
    {
        public Text m_aNameText;
        public Text m_aNum;
        public HotFixCommoneRewardItem(Transform sTrans) : base(sTrans)
        {

        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aNameText = Find("Text (1)").GetComponent<Text>();
            m_aNum = Find("Text (2)").GetComponent<Text>();
        }
        protected override void Init()
        {
            base.Init();
        }
        public override void Release()
        {
            base.Release();
        }
        public override void Close()
        {
            base.Close();
        }

        public void SetData(string strName, int nNum)
        {
            m_aNameText.text = strName;
            m_aNum.text = nNum.ToString();

        }
    }
}
