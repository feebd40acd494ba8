/*
 * Main game scene logic. Create builds and initializes the main menu UI logic but does not open
 * it; OpenHotFixMainMenuUI opens it on demand. Release frees it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace HotFix
{
    public class HotFixMainGameSceneLogic : HotFixLogicSceneBase
    {
        public HotFixMainMenuUILogic m_aHotFixMainMenuUILogic;

        public void OpenHotFixMainMenuUI()
        {
            // Valid only after Create and before Release, while the menu object exists.
            m_aHotFixMainMenuUILogic.Open();
        }

        public override void Create()
        {
            base.Create();

            // This scene's type is recorded as E_Fight, not E_Main, the type the login scene
            // switches to.
            m_eLogicSceneType = HotFixT_LogicSceneType.E_Fight;

            m_aHotFixMainMenuUILogic = new HotFixMainMenuUILogic();
            // Initialized here, but Open is left to OpenHotFixMainMenuUI.
            m_aHotFixMainMenuUILogic.Init();
         
        }

        public override void Init()
        {
            base.Init();
        }

        protected override void AddMsgReceived()
        {
            base.AddMsgReceived();
        }

        protected override void RemoveMsgReceived()
        {
            base.RemoveMsgReceived();
        }

        public override void Release()
        {
            base.Release();
            if (m_aHotFixMainMenuUILogic != null)
            {
                m_aHotFixMainMenuUILogic.Release();
                // Cleared so that a second Release skips the menu.
                m_aHotFixMainMenuUILogic = null;
            }

        }

    }
}
