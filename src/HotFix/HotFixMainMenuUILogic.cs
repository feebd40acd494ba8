/*
 * Drives the in-game menu window, which has attribute, talent and settings tabs chosen by toggles.
 * Opening the window pauses the game with Cmd_PauseGame (1), selects the attribute tab and fills
 * it. Close sends -1, and both the back and game-over buttons go through Close. The attribute and
 * talent tabs destroy their previously created prefab instances and rebuild them from the player's
 * current data whenever they are toggled. The settings toggles flip paired ON/OFF objects, write
 * the choice into GameData and, for music and sound, trigger a command so playback follows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace HotFix
{
    public class HotFixMainMenuUILogic : HotFixUIBase
    {
        //对游戏界面的引用
        public HotFixMainGameSceneLogic m_aSceneLogic;
        //返回按钮
        public Button m_aMainMenu_ButtonBack;

        //属性界面
        public List<Toggle> m_ltMainMenu_ToggleGroup=new List<Toggle>();
        /// <summary>
        /// Parent for the attribute rows that SetShuXingData creates.
        /// </summary>
        public GameObject m_aDetails_ShuXing;
        /// <summary>
        /// Rows created from ShuXing_Lable.prefab. They are kept so they can be destroyed before
        /// every rebuild.
        /// </summary>
        public List<HotFixShuXingLable> m_ltHotFixShuXingLable = new List<HotFixShuXingLable>();
        public GameObject m_aDetails_SheZhi;
        public Button m_aSheZhi_ButtonGameOver;
        /// <summary>
        /// Order matters: [0] music, [1] vibration, [2] sound effects, matching the reads in
        /// OnToggleSheZhiValueChanged.
        /// </summary>
        public List<Toggle> m_ltSheZhiToggles= new List<Toggle>();
        /// <summary>
        /// These three lists each hold the ON object at [0] and the OFF object at [1], filled in
        /// that order in InitLoadSucceeObj.
        /// </summary>
        public List<GameObject> m_ltToggleBGM= new List<GameObject>();
        public List<GameObject> m_ltToggleZhenDong = new List<GameObject>();
        public List<GameObject> m_ltToggleYinXiao = new List<GameObject>();
        public GameObject m_aDetails_TianFu;
        /// <summary>
        /// Parent under which talent items are instantiated.
        /// </summary>
        public GameObject m_aTianFu_Content;
        /// <summary>
        /// Every talent item created, including the extra ones from NewLineEvent, so the talent tab
        /// can destroy them all.
        /// </summary>
        public List<HotFixTianFuItem> m_ltHotFixTianFuItem = new List<HotFixTianFuItem>();
        /// <summary>
        /// //与ui界面的路径相绑定
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            // The order of Adds fixes list indices: tab toggles go [0] attributes, [1] talents,
            // [2] settings. OnUIOpen relies on index 0 being the attribute tab.
            base.InitLoadSucceeObj();
            m_aMainMenu_ButtonBack = Find("MainMenu_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aMainMenu_ButtonBack,OnMainMenu_ButtonBackClick);
            //属性
            Toggle aToggle = Find("Toggle_ShuXing").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(aToggle, OnToggleShuXingValueChanged);
            m_ltMainMenu_ToggleGroup.Add(aToggle);
            aToggle = Find("Toggle_TianFu").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(aToggle, OnToggleTianFuValueChanged);
            m_ltMainMenu_ToggleGroup.Add(aToggle);
            aToggle = Find("Toggle_SheZhi").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(aToggle, OnToggleSheZhiValueChanged);
            m_ltMainMenu_ToggleGroup.Add(aToggle);
            //属性界面
            m_aDetails_ShuXing = Find("Details_ShuXing").gameObject;
            m_aDetails_SheZhi = Find("Details_SheZhi").gameObject;
            aToggle = Find("SheZhi_ToggleBGM").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(aToggle, OnSheZhi_ToggleBGMValueChanger);
            m_ltSheZhiToggles.Add(aToggle);
            aToggle = Find("SheZhi_ToggleZhenDong").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(aToggle, OnSheZhi_ToggleZhenDongValueChanger);
            m_ltSheZhiToggles.Add(aToggle);
            aToggle = Find("SheZhi_ToggleYinXiao").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(aToggle, OnSheZhi_ToggleYinXiaoValueChanger);
            m_ltSheZhiToggles.Add(aToggle);
            //游戏开关初始化
            GameObject aGameObject= Find("ToggleBGM_ON").gameObject;
            m_ltToggleBGM.Add(aGameObject);
            aGameObject = Find("ToggleBGM_OFF").gameObject;
            m_ltToggleBGM.Add(aGameObject);
            aGameObject = Find("ToggleZhenDong_ON").gameObject;
            m_ltToggleZhenDong.Add(aGameObject);
            aGameObject = Find("ToggleZhenDong_OFF").gameObject;
            m_ltToggleZhenDong.Add(aGameObject);
            aGameObject = Find("ToggleYinXiao_ON").gameObject;
            m_ltToggleYinXiao.Add(aGameObject);
            aGameObject= Find("ToggleYinXiao_OFF").gameObject;
            m_ltToggleYinXiao.Add(aGameObject);
            m_aSheZhi_ButtonGameOver = Find("SheZhi_ButtonGameOver").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aSheZhi_ButtonGameOver, OnSheZhi_ButtonGameOverClick);

            m_aDetails_TianFu = Find("Details_TianFu").gameObject;
            m_aTianFu_Content = Find("TianFu_Content").gameObject;
        }

        /// <summary>
        /// Close runs first so the pause is lifted before leaving. In a loop-copy scene a
        /// Cmd_TiaoLou is queued, otherwise the game switches to the lobby scene.
        /// </summary>
        private void OnSheZhi_ButtonGameOverClick()
        {
            Close();
            if (MyTools.IsLoopCopeData(PublicConst.m_eCurSceneType))
            {
                Cmd_TiaoLou a = new Cmd_TiaoLou();
                Singleton<CommandManager>.Instance.VQueueCommand(a);
            }
            else
            {
                U3DToHotFixHelp.ChangeToSceneByType((int)HotFixT_LogicSceneType.E_Lobby);
            }
                

        }

        /// <summary>
        /// The sound choice is written to m_aSaveData.bOpenSound and also sent through
        /// Cmd_OpenSound. Unlike vibration, no SavePlayerData call is made here.
        /// </summary>
        private void OnSheZhi_ToggleYinXiaoValueChanger(bool arg0)
        {
            if (arg0)
            {
                m_ltToggleYinXiao[0].SetActive(true);
                m_ltToggleYinXiao[1].SetActive(false);
            }
            else
            {
                m_ltToggleYinXiao[0].SetActive(false);
                m_ltToggleYinXiao[1].SetActive(true);
            }
            Cmd_OpenSound aCmd_OpenSound = new Cmd_OpenSound();
            Singleton<GameData>.Instance.m_aSaveData.bOpenSound = arg0;
            aCmd_OpenSound.bOpen = arg0;
            HotFixSingleton<HotFixCommandManager>.Instance.VTriggerCommand(aCmd_OpenSound);
        }
        private void OnSheZhi_ToggleZhenDongValueChanger(bool arg0)
        {
            if (arg0)
            {
                m_ltToggleZhenDong[0].SetActive(true);
                m_ltToggleZhenDong[1].SetActive(false);
            }
            else
            {
                m_ltToggleZhenDong[0].SetActive(false);
                m_ltToggleZhenDong[1].SetActive(true);
            }
            // Vibration has no command to trigger. It is only stored in bShake and saved with
            // SavePlayerData(true).
            Singleton<GameData>.Instance.m_aSaveData.bShake = arg0;
            Singleton<GameData>.Instance.SavePlayerData(true);
        }
        //背景音乐
        private void OnSheZhi_ToggleBGMValueChanger(bool arg0)
        {
            if (arg0)
            {
                m_ltToggleBGM[0].SetActive(true);
                m_ltToggleBGM[1].SetActive(false);
            }
            else
            {
                m_ltToggleBGM[0].SetActive(false);
                m_ltToggleBGM[1].SetActive(true);
            }
            Cmd_OpenBG aCmd_OpenBG = new Cmd_OpenBG();
            // Music goes through the GameData.OpenBG property rather than m_aSaveData, and
            // Cmd_OpenBG applies it.
            Singleton<GameData>.Instance.OpenBG = arg0;
            aCmd_OpenBG.bOpen = arg0;
            HotFixSingleton<HotFixCommandManager>.Instance.VTriggerCommand(aCmd_OpenBG);
        }

        private void OnToggleSheZhiValueChanged(bool arg0)
        {
            if (arg0)
            {
                m_aDetails_SheZhi.SetActive(true);
                // Each toggle is synced to stored settings when the tab opens. If a stored value
                // differs from the toggle's state, Unity raises onValueChanged and that setting's
                // handler runs, which refreshes the ON/OFF objects and re-applies the setting.
                m_ltSheZhiToggles[0].isOn = Singleton<GameData>.Instance.OpenBG;
                m_ltSheZhiToggles[1].isOn = Singleton<GameData>.Instance.m_aSaveData.bShake;
                m_ltSheZhiToggles[2].isOn = Singleton<GameData>.Instance.m_aSaveData.bOpenSound;
            }
            else
            {
                m_aDetails_SheZhi.SetActive(false);
            }
        }

        /// <summary>
        /// 天赋
        /// </summary>
        private void OnToggleTianFuValueChanged(bool arg0)
        {
            // Existing talent items and their talent sub-items are destroyed on both turning on
            // and turning off, so closing the tab also frees them.
            m_aDetails_TianFu.SetActive(arg0);
            //先销毁
            foreach (HotFixTianFuItem item in m_ltHotFixTianFuItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);
                for (int i = 0; i < item.m_ltHotFixTianFuTalentItem.Count; i++)
                {
                    Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_ltHotFixTianFuTalentItem[i].m_aObj);
                }
                item.m_ltHotFixTianFuTalentItem.Clear();
            }
            m_ltHotFixTianFuItem.Clear();
            if (arg0)
            {
                bool bLabel = true;//防止拿到标题
                // Walks the player's skill list, skipping the first entry and stopping at the
                // first null entry. Each remaining skill gets one TianFu_Item whose icon comes
                // from the SkillData found by that skill's SN.
                foreach (BaseSkill item in Singleton<PlayerManager>.Instance.PlayerControlCom.m_ltSkill)
                {
                    if (bLabel)
                    {
                        bLabel = false;
                        continue;
                    }
                    if (item == null)
                    {
                        break;
                    }
                    SkillData mSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(item.m_aSkillData.m_nSN);
                    HotFixTianFuItem aHotFixTianFuItem = new HotFixTianFuItem(Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/TianFu_Item.prefab", m_aTianFu_Content.transform).transform);
                    aHotFixTianFuItem.SetData(mSkillData.SkillIconPath, item);
                    m_ltHotFixTianFuItem.Add(aHotFixTianFuItem);
                }
                // After the skills, one more item is added. SetData_2 fills it, and its
                // NewLineEvent may ask this window for extra rows.
                HotFixTianFuItem aHotFixTianFuItem2 = new HotFixTianFuItem(Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/TianFu_Item.prefab", m_aTianFu_Content.transform).transform);
                aHotFixTianFuItem2.NewLineEvent = NewLineEvent;
                m_ltHotFixTianFuItem.Add(aHotFixTianFuItem2);
                aHotFixTianFuItem2.SetData_2();
            }
        }
        /// <summary>
        /// Adds a blank talent row with its skill icon hidden. It goes into m_ltHotFixTianFuItem so
        /// the next tab refresh destroys it along with the rest.
        /// </summary>
        private void NewLineEvent()
        {
            HotFixTianFuItem aHotFixTianFuItem2 = new HotFixTianFuItem(Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/TianFu_Item.prefab", m_aTianFu_Content.transform).transform);
            aHotFixTianFuItem2.m_aSkill_Icon.SetActive(false);
            m_ltHotFixTianFuItem.Add(aHotFixTianFuItem2);
        }

        private void OnToggleShuXingValueChanged(bool arg0)
        {
            // Rows are destroyed whether the tab is turning on or off. They are rebuilt only when
            // it turns on.
            foreach (HotFixShuXingLable item in m_ltHotFixShuXingLable)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);
            }
            m_ltHotFixShuXingLable.Clear();
            if (arg0)
            {//属性界面被打开
                SetShuXingData();
            }
        }
        /// <summary>
        /// Clears old rows first, so calling it from both the toggle handler and OnUIOpen does not
        /// duplicate rows. It builds ten rows in fixed order from the player's current BaseData.
        /// </summary>
        private void SetShuXingData()
        {
            //删除之前的数据
            foreach (HotFixShuXingLable item in m_ltHotFixShuXingLable)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(item.m_aObj);
            }
            m_ltHotFixShuXingLable.Clear();
            BaseData aBaseData = Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData;
            GameObject obj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            HotFixShuXingLable aHotFixShuXingLable = new HotFixShuXingLable(obj.transform);
            // Icon paths are this atlas path followed by a sprite name, e.g. the prefix plus
            // "sheng_ming".
            string sIconName = "Assets/Art/pgbundle/Altas/package_altasmenunew/menu.spriteatlas:";
            // Scale is set back to one on each new row after it is parented under the panel.
            obj.transform.localScale = Vector3.one;
            // Whole-number stats (HP, attack, MP, move speed) are rounded and passed with true, so
            // they print as plain numbers.
            aHotFixShuXingLable.SetData(sIconName+"sheng_ming", Localization.Get("IDS_HeroAtt_ShengMing"), Mathf.RoundToInt(aBaseData.CurHP), true);
            m_ltHotFixShuXingLable.Add(aHotFixShuXingLable);
            GameObject obj2 = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            aHotFixShuXingLable = new HotFixShuXingLable(obj2.transform);
            obj2.transform.localScale = Vector3.one;
            aHotFixShuXingLable.SetData(sIconName + "gong_ji", Localization.Get("IDS_HeroAtt_Gongji"), Mathf.RoundToInt(aBaseData.CurAttack), true);
            m_ltHotFixShuXingLable.Add(aHotFixShuXingLable);
            GameObject obj3 = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            aHotFixShuXingLable = new HotFixShuXingLable(obj3.transform);
            obj3.transform.localScale = Vector3.one;
            aHotFixShuXingLable.SetData(sIconName + "neng_liang", Localization.Get("IDS_HeroAtt_NengLiang"), Mathf.RoundToInt(aBaseData.CurMP), true);
            m_ltHotFixShuXingLable.Add(aHotFixShuXingLable);
            GameObject obj4 = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            aHotFixShuXingLable = new HotFixShuXingLable(obj4.transform);
            obj4.transform.localScale = Vector3.one;
            // Ratio stats (crit, crit damage, attack speed, HP and MP regen, lifesteal) are passed
            // with false, so the row prints them as percentages. For example, CurCrit 0.25 shows
            // as "25%".
            aHotFixShuXingLable.SetData(sIconName + "bao_ji", Localization.Get("IDS_HeroAtt_BaoJi"), aBaseData.CurCrit,false);
            m_ltHotFixShuXingLable.Add(aHotFixShuXingLable);
            GameObject obj5 = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            aHotFixShuXingLable = new HotFixShuXingLable(obj5.transform);
            obj5.transform.localScale = Vector3.one;
            aHotFixShuXingLable.SetData(sIconName + "bao_shang", Localization.Get("IDS_HeroAtt_BaoShang"), aBaseData.CurCritValue, false);
            m_ltHotFixShuXingLable.Add(aHotFixShuXingLable);
            GameObject obj6 = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            aHotFixShuXingLable = new HotFixShuXingLable(obj6.transform);
            obj6.transform.localScale = Vector3.one;
            aHotFixShuXingLable.SetData(sIconName + "gong_su", Localization.Get("IDS_HeroAtt_GongSu"), aBaseData.CurAttackSpeed, false);
            m_ltHotFixShuXingLable.Add(aHotFixShuXingLable);
            GameObject obj7 = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            aHotFixShuXingLable = new HotFixShuXingLable(obj7.transform);
            obj7.transform.localScale = Vector3.one;
            aHotFixShuXingLable.SetData(sIconName + "yi_su", Localization.Get("IDS_HeroAtt_YiSu"), Mathf.RoundToInt(aBaseData.CurMoveSpeed), true);
            m_ltHotFixShuXingLable.Add(aHotFixShuXingLable);
            GameObject obj8 = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            aHotFixShuXingLable = new HotFixShuXingLable(obj8.transform);
            obj8.transform.localScale = Vector3.one;
            aHotFixShuXingLable.SetData(sIconName + "hui_xue", Localization.Get("IDS_HeroAtt_ShengMingHuiFu"), aBaseData.CurRevertHPSpeed, false);
            m_ltHotFixShuXingLable.Add(aHotFixShuXingLable);
            GameObject obj9 = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            aHotFixShuXingLable = new HotFixShuXingLable(obj9.transform);
            obj9.transform.localScale = Vector3.one;
            aHotFixShuXingLable.SetData(sIconName + "hui_neng", Localization.Get("IDS_HeroAtt_HuiNeng"), aBaseData.CurRevertMPSpeed, false);
            m_ltHotFixShuXingLable.Add(aHotFixShuXingLable);
            GameObject obj10 = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/ShuXing_Lable.prefab", m_aDetails_ShuXing.transform);
            aHotFixShuXingLable = new HotFixShuXingLable(obj10.transform);
            obj10.transform.localScale = Vector3.one;
            aHotFixShuXingLable.SetData(sIconName + "xi_xue", Localization.Get("IDS_HeroAtt_XiXue"), aBaseData.CurSuckBlood, false);
            m_ltHotFixShuXingLable.Add(aHotFixShuXingLable);
        }

        private void OnMainMenu_ButtonBackClick()
        {
            Close();
        }

        public override void Init()
        {
            base.Init();
            // Sets the window level and resolves the UI prefab path from the "hotfixmainmenuui"
            // key. It runs before the window loads.
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixmainmenuui");
        }
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            // Selecting the attribute tab raises its handler only if that toggle was not already
            // on. The explicit SetShuXingData below fills the panel either way.
            m_ltMainMenu_ToggleGroup[0].isOn = true;
            //菜单打开前先把游戏中的对象全停掉
            Cmd_PauseGame aCmd_Puase = new Cmd_PauseGame();
            aCmd_Puase.nPause = 1;
            // nPause 1 here is paired with nPause -1 in Close. Both the back and game-over buttons
            // end in Close, which unpauses.
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_Puase);
            SetShuXingData();
        }
        public override void Close()
        {
            base.Close();
            Cmd_PauseGame aCmd_Puase = new Cmd_PauseGame();
            aCmd_Puase.nPause = -1;
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_Puase);
        }
    }
}
