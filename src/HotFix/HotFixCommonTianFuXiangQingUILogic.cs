/*
 * Talent detail window. Callers set nSN before it opens and call SetData for the slot sprites and
 * the name. OnUIOpen then looks up the talent record for nSN and fills the description text.
 * Clicking the background button closes the window. Init gives it menu level and resolves its
 * prefab path from a key.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixCommonTianFuXiangQingUILogic : HotFixUIBase
    {
        public int nSN;
        public int nSkillSN;
        public Image m_aTianFuItem_Cao;
        public Image m_aTianFuItem_BaoShi;
        public Text m_aTianFuItem_Name;
        public Text aTianFu_TextXiangQing;
        public Button aTianFu_ImageBG;


        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aTianFuItem_Cao = Find("_Cao").GetComponent<Image>();
            m_aTianFuItem_BaoShi = Find("_BaoShi").GetComponent<Image>();
            m_aTianFuItem_Name = Find("_Name").GetComponent<Text>();
            aTianFu_TextXiangQing = Find("TianFu_TextXiangQing").GetComponent<Text>();
            aTianFu_ImageBG = Find("TianFu_ImageBG").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aTianFu_ImageBG, OnTianFu_ImageBGClick);
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void OnTianFu_ImageBGClick()
        {
            Close();
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();

            DevInit();
        }

        private void DevInit()
        {
            var aDesignTianFuData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.E_TalentConfig, nSN);

            aTianFu_TextXiangQing.text = MyTools.GetTalentDescribe(aDesignTianFuData);
        }


        #region 功能
        /// <summary>
        /// Only fills the header. It does not depend on nSN, so the caller must keep the two
        /// matching.
        /// </summary>
        public void SetData(Sprite sCaoPath, Sprite sBaoShiPath, string sName)
        {
            m_aTianFuItem_Cao.sprite = sCaoPath;
            m_aTianFuItem_BaoShi.sprite = sBaoShiPath;
            m_aTianFuItem_Name.text = sName;
        }
        #endregion
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;

            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixcommontianfuui");
        }
    }
}
