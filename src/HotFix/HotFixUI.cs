/*
 * Test window at the Menu level whose prefab path is set directly to "HotFixUI" instead of being
 * looked up by key. After loading it finds the child Button1 and wires OnClick to log a line.
 * Open, AddListener and OnUIOpen only run the base behaviour, and OnClick2 is public but not wired
 * here.
 */
using Proto.HotFix;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixUI : HotFixUIBase
    {
        public Button m_aButton;
        public override void Init()
        {
            base.Init();
            UI_PATH = "HotFixUI";
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
        }

        public override void Open()
        {
            base.Open();
        }

        protected override void AddListener()
        {
            base.AddListener();
        }

        private void OnHandleTestCMD(IEngineCommandData cmd)
        {
        }

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aButton = m_UIObj.transform.Find("Button1")?.GetComponent<Button>();
            m_aButton.onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            Debug.Log("HotFixUI OnClick Button1 ");
        }

        public void OnClick2()
        {
            Debug.Log("OnClick2 Button1 ");
        }
        public override void OnUIOpen()
        {
            base.OnUIOpen();

        }
        
    }
}
