/*
 * Shows one reward row. After the base class loads the prefab, the Item_Icon image and Item_Name
 * text are bound, and SetData fills them with a sprite from an atlas path and a caption.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixRewardItem : HotFixUICom
    {
        public Image m_aItem_Icon;
        public Text m_aItem_Name;

        public void SetData(string sPath,string sName)
        {
            m_aItem_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sPath);
            m_aItem_Name.text = sName;
        }


        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aItem_Icon = Find("Item_Icon").GetComponent<Image>();
            m_aItem_Name = Find("Item_Name").GetComponent<Text>();
        }
        public HotFixRewardItem(Transform aTrans) : base(aTrans)
        {
        }
    }
}
