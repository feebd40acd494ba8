/*
 * One icon-and-number cell: InitLoadSucceeObj finds its image and text. SetData sets the sprite
 * through UIManager from a path and shows the count as plain text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
	public class HotFixHengItem : HotFixUICom
	{
        public Image m_aHengItemImage;
        public Text m_aHengItemTextNum;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aHengItemImage = Find("HengItemImage").GetComponent<Image>();
            m_aHengItemTextNum = Find("HengItemTextNum").GetComponent<Text>();
        }

        public void SetData(string sImagePath,int nNum) 
        {
            // HotFixHeng passes an empty path here for enemy entries.
            m_aHengItemImage.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sImagePath);
            m_aHengItemTextNum.text = nNum.ToString();
        }
        public HotFixHengItem(Transform aTrans) : base(aTrans)
        {
        }
    }
}
