/*
 * Shows one hero drawn from a chest. InitLoadSucceeObj binds the label named "Text", and SetData
 * writes the hero's name and grants the reward in the same call. Each SetData call changes the
 * player's data as well as the display.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotFix
{
    class HotFixBaoxiangHeroCom : HotFixUICom
    {
        public Text m_aText;
        public HotFixBaoxiangHeroCom(Transform sTrans) : base(sTrans)
        {

        }

        protected override void Init()
        {
            base.Init();
        }
        public override void Close()
        {
            base.Close();
        }
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aText = Find("Text").GetComponent<Text>();
        }
        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(int nSN)
        {

            DesignPlayerPawnData aHeroData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[nSN];
            m_aText.text = aHeroData.m_strItemName;
            // An owned hero is not granted again. Instead the player receives that hero's
            // aChangeItem, using its key as the item and its value truncated to int as the count.
            if (Singleton<GameData>.Instance.HaveHero(nSN))
            {
                Singleton<GameData>.Instance.AddItem(aHeroData.aChangeItem.m_nKey, (int)aHeroData.aChangeItem.m_nValue);
            }
            else
            {
                Singleton<GameData>.Instance.AddHero(nSN);
            }
        }
    }
}
