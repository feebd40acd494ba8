/*
 * A window showing a hero's background story, with a back button that closes it. SetData looks the
 * hero up by nSN in the all-hero data and writes the story into the text. SetData needs
 * InitLoadSucceeObj to have found the text first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace HotFix
{
    /// <summary>
    /// 英雄背景故事
    /// </summary>
    public class HotFixHeroStoryUI : HotFixUIBase
    {
        /// <summary>
        /// 关闭按钮
        /// </summary>
        Button m_aStoryUI_ButtonBack;

        /// <summary>
        /// 英雄故事
        /// </summary>
        Text m_aStory_Text;

        /// <summary>
        /// 加载成功之后的初始化
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            //关闭按钮
            m_aStoryUI_ButtonBack = Find("StoryUI_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aStoryUI_ButtonBack, OnStoryUI_ButtonBackClick);

            m_aStory_Text = Find("Story_Text").GetComponent<Text>();
        }

        public void SetData(int nSN)
        {
            DesignPlayerPawnData aDesignPlayerPawnData = GameRunTimeData.Instance.m_aAllHeroData[nSN];
            // Four spaces are prefixed as a first-line indent for the story text.
            m_aStory_Text.text = "    " + aDesignPlayerPawnData.ltStory;
        }

        private void OnStoryUI_ButtonBackClick()
        {
            Close();
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Opens at menu level, with its path resolved by key through the UI manager.
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixherostoryui");
        }
    }
}
