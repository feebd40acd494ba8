/*
 * Login window at the Menu level, its prefab path looked up under the key "hotfixloginui". After
 * loading it binds the tips text and the enter button, and clicks go straight to the assigned
 * login scene logic. SetServerData stores the zone groups and shows the first zoneName. When
 * PublicConst.bUseNet is set, the button is hidden on each open until ShowEnterBtn shows it again.
 */
using System.Collections.Generic;
using Proto.HotFix;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixLoginUILogic : HotFixUIBase
    {
        private List<SubRecivezoneGroup> m_ltSubRecivezoneGroup = new List<SubRecivezoneGroup>();
        private Text m_aText;
        private Button m_aButton;
        /// <summary>
        /// Assigned from outside; OnEnterBtnClick forwards every click to it.
        /// </summary>
        public HotFixLoginSceneLogic m_aHotFixLoginSceneLogic;
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixloginui"); 
        }

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aText = Find("Text_Tips").GetComponent<Text>();
            m_aButton = Find("Text_EnterBtn").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aButton, OnEnterBtnClick);
        }

        void OnEnterBtnClick()
        {
            m_aHotFixLoginSceneLogic.OnEnterBtnClick();
        }

        internal void SetServerData(List<SubRecivezoneGroup> data)
        {
            m_ltSubRecivezoneGroup = data;
            // Index 0 is read directly, so the list must hold at least one group.
            m_aText.text = m_ltSubRecivezoneGroup[0].zoneName;
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            if (PublicConst.bUseNet)
            {
                m_aButton.gameObject.SetActive(false);
            }
        }

        internal void ShowEnterBtn()
        {
            m_aButton.gameObject.SetActive(true);
        }
    }
}
