/*
 * Wraps one red-point badge: InitLoadSucceeObj finds its Item_Num text, and SetData writes a count
 * into it and shows or hides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixCommonRedPointItem : HotFixUICom
    {
        public Text aItem_Num;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            aItem_Num = Find("Item_Num").GetComponent<Text>();
        }
        public void SetData(string strNum, bool bNeedNum)
        {
            aItem_Num.gameObject.SetActive(bNeedNum);
            aItem_Num.text = strNum;
        }

        public HotFixCommonRedPointItem(Transform aTrans) : base(aTrans)
        {
        }
    }
    
    
}
