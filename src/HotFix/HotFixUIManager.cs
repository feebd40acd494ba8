/*
 * Singleton hub for hot-fix windows. Its constructor finds the UI root, camera, hide parent and
 * one container per window level by tag and child name, then fills the table of prefab paths. It
 * keeps the list of open windows that HotFixUIBase.Open and Close add to and remove from, ticks
 * them each frame, and releases them all on Release. It also owns the loading screen, which it
 * creates on first request and reuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.U2D;
namespace HotFix
{
    public class HotFixUIManager : HotFixSingleton<HotFixUIManager>
    {
        public RectTransform UIRootRectTransform;
        public Canvas UIRootCanvas;
        /// <summary>
        /// Taken from the object tagged MainCamera; stays null when no such object exists.
        /// </summary>
        private Camera m_aUICamera;
        /// <summary>
        /// 保存被关闭的UI
        /// </summary>
        public Transform m_aHideParent;
        private Transform m_aUIRoot;
        private Transform m_aHUDParent;
        private Transform m_aMenuParent;
        private Transform m_aPopUIParent;
        private Transform m_aMsgBoxParent;
        private Transform m_aLowLoadingParent;
        private Transform m_aLoadingParent;
        private Transform m_aTopParent;
        private Transform m_aGetingEffect;
        /// <summary>
        /// Created and initialised on the first OnOpenLoading(true), then reused.
        /// </summary>
        private LoaingUILogic m_aLoading = null;
        public Camera UICamera
        {
            get { return m_aUICamera; }
        }
        
        /// <summary>
        /// Open windows in the order they were opened.
        /// </summary>
        private List<HotFixUIBase> m_ltUIBase = new List<HotFixUIBase>();
        private Dictionary<string, GameObject> m_mapUI = new Dictionary<string, GameObject>();
        private Dictionary<string, SpriteAtlas> m_mapSpriteAtlas = new Dictionary<string, SpriteAtlas>();
        /// <summary>
        /// Short key to prefab asset path; filled once by InitUIPath from the constructor.
        /// </summary>
        private Dictionary<string, string> m_mapUIPath = new Dictionary<string, string>();
        public HotFixUIManager()
        {
            // The objects tagged UIRoot and Hide must exist, because their transform is read
            // directly; the camera is the only optional lookup.
            m_aUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
            UIRootCanvas = m_aUIRoot.GetComponent<Canvas>();
            GameObject aCameraObj = GameObject.FindGameObjectWithTag("MainCamera");
            if (null != aCameraObj)
            {
                m_aUICamera = aCameraObj.GetComponent<Camera>();
            }

            m_aHideParent = GameObject.FindGameObjectWithTag("Hide").transform;
            var aTransform = m_aUIRoot;
            UIRootRectTransform = aTransform.GetComponent<RectTransform>();
            // Transform.Find returns null for a missing child, and GetUILevelParent then returns
            // null for that level, so SetParent(null, false) puts such windows at the scene root.
            m_aHUDParent = aTransform.transform.Find("HUDParent");
            m_aMenuParent = aTransform.transform.Find("MenuParent");
            m_aPopUIParent = aTransform.transform.Find("PopUIParent");
            m_aMsgBoxParent = aTransform.transform.Find("MsgBoxParent");
            m_aLowLoadingParent = aTransform.transform.Find("LowLoading");
            m_aLoadingParent = aTransform.transform.Find("LoadingParent");
            m_aTopParent = aTransform.transform.Find("TopParent");
            // InitUIPath uses Dictionary.Add, which throws on a key already present, so it can run
            // only once per instance.
            InitUIPath();
        }
        
        /// <summary>
        /// Returns the list size after the add, e.g. 3 when two windows were already open.
        /// </summary>
        public int AddUI(HotFixUIBase _ui)
        {
            m_ltUIBase.Add(_ui);
            return m_ltUIBase.Count;
        }

        /// <summary>
        /// Matches the exact runtime type, so asking for a base type does not find a subclass
        /// instance; returns null when none matches.
        /// </summary>
        public HotFixUIBase GetUI(Type uiType)
        {
            return m_ltUIBase.FirstOrDefault(_ui => _ui.GetType() == uiType);
        }

        public void RemoveUI(HotFixUIBase _ui)
        {
            
            
            // List.Remove drops only the first matching entry and does nothing if the window is
            // absent.
            m_ltUIBase.Remove(_ui);
        }

        /// <summary>
        /// Each Release calls Close, which removes the window from m_ltUIBase, so the loop walks a
        /// copy of the list.
        /// </summary>
        public void Release()
        {
            foreach (HotFixUIBase aUI in m_ltUIBase.ToArray())
            {
                aUI.Release();
            }

            // Clears whatever the Release calls left in the list.
            m_ltUIBase.Clear();
        }

        /// <summary>
        /// Maps a level to the container found in the constructor; any value outside the seven
        /// levels gives null.
        /// </summary>
        public Transform GetUILevelParent(HotFixE_UIWindow_Level eLevel)
        {
            switch (eLevel)
            {
                case HotFixE_UIWindow_Level.E_UIWindow_Level_HUD:
                    return m_aHUDParent;
                case HotFixE_UIWindow_Level.E_UIWindow_Level_Menu:
                    return m_aMenuParent;

                case HotFixE_UIWindow_Level.E_UIWindow_Level_PopUI:
                    return m_aPopUIParent;

                case HotFixE_UIWindow_Level.E_UIWindow_Level_MsgBox:
                    return m_aMsgBoxParent;

                case HotFixE_UIWindow_Level.E_UIWindow_Level_LowLoading:
                    return m_aLowLoadingParent;

                case HotFixE_UIWindow_Level.E_UIWindow_Level_Loading:
                    return m_aLoadingParent;
                case HotFixE_UIWindow_Level.E_UIWindow_Level_Top:
                    return m_aTopParent;

                default:
                    break;
            }
            return null;
        }

        public void Tick(float deltaTime)
        {
            // Count is read on every pass, so a window added during a tick is also ticked this
            // frame.
            for (int i = 0; i < m_ltUIBase.Count; i++)
            {
                m_ltUIBase[i].Tick(deltaTime);
            }
        }

        public GameObject GetMainObjByPath(string strPath)
        {
            // Returns null for a path with no entry.
            if (m_mapUI.ContainsKey(strPath))
            {
                return m_mapUI[strPath];
            }
            return null;
        }

        public void OpenUI<T>() where T : HotFixUIBase
        {
        }

        /// <summary>
        /// True creates and initialises the loading window once, then opens it, which does nothing
        /// if it is already open; false closes it only if it was ever created.
        /// </summary>
        public void OnOpenLoading(bool bOpen)
        {
            if (bOpen)
            {
                if (m_aLoading ==null)
                {
                    m_aLoading = new LoaingUILogic();
                    m_aLoading.Init();                    
                }
                m_aLoading.Open();                
            }
            else
            {
                m_aLoading?.Close();
            }
        }

        /// <summary>
        /// Keys are compared with the default case-sensitive string comparer, so a lookup such as
        /// "hotfixDriftingBottleui" must match its capitals exactly.
        /// </summary>
        public void InitUIPath()
        {
            m_mapUIPath.Add("hotfixcommontianfuui",
                "Assets/Art/pgbundle/UI/package_hotfix_common/UI_HotFix_Common_TianFu.prefab");
            m_mapUIPath.Add("hotfixtempleui",
                "Assets/Art/pgbundle/UI/package_hotfix_temple/UI_HotFix_Temple.prefab");
            m_mapUIPath.Add("hotfixchuangguanui",
                "Assets/Art/pgbundle/UI/package_hotfix_chuangguan/UI_HotFix_ChuangGuan.prefab");
            m_mapUIPath.Add("hotfixcustomsclearancerewardui",
                "Assets/Art/pgbundle/UI/package_hotfix_chuangguan/CustomsClearanceReward.prefab");
            m_mapUIPath.Add("hotfixbagui",
                "Assets/Art/pgbundle/UI/package_hotfix_bagui/UI_HotFix_Bag.prefab");
            m_mapUIPath.Add("hotfixworldui",
                "Assets/Art/pgbundle/UI/package_hotfix_worldui/UI_HotFix_World.prefab");
            m_mapUIPath.Add("hotfixtask",
                "Assets/Art/pgbundle/UI/package_hotfix_taskui/UI_HotFix_Task.prefab");
            m_mapUIPath.Add("hotfixreward",
                "Assets/Art/pgbundle/UI/package_hotfix_rewardui/UI_HotFix_Reward.prefab");
            m_mapUIPath.Add("hotfixmainmenuui",
                "Assets/Art/pgbundle/UI/package_hotfix_mainmenu/UI_Fix_MainMenu.prefab");
            m_mapUIPath.Add("hotfixDriftingBottleui",
                "Assets/Art/pgbundle/UI/package_hotfix_driftingbottleui/UI_HotFix_DriftingBottle.prefab");
            m_mapUIPath.Add("hotfixheroui",
              "Assets/Art/pgbundle/UI/package_hotfix_heroui/UI_HotFix_Hero.prefab");
            m_mapUIPath.Add("hotfixherostoryui",
                "Assets/Art/pgbundle/UI/package_hotfix_heroui/Hero_StoryUI.prefab");

            m_mapUIPath.Add("hotfixshangzhenui",
                "Assets/Art/pgbundle/UI/package_hotfix_skillui/Skill_ShangZhenUI.prefab");
            m_mapUIPath.Add("hotfixskillupgradeui",
                "Assets/Art/pgbundle/UI/package_hotfix_skillui/Skill_Upgrade.prefab");
            m_mapUIPath.Add("hotfixskillui",
                "Assets/Art/pgbundle/UI/package_hotfix_skillui/UI_HotFix_Skill.prefab");
            
            m_mapUIPath.Add("hotfixlobbyui",
                "Assets/Art/pgbundle/UI/package_hotfix_lobbyui/UI_HotFix_Lobby.prefab");
            m_mapUIPath.Add("hotfixslideup",
                "Assets/Art/pgbundle/UI/package_sliderup/sliderup.prefab");

            m_mapUIPath.Add("hotfixloginui",
                "Assets/Art/pgbundle/UI/package_loginui/hotfixloginui.prefab");

            m_mapUIPath.Add("tiaozhan",
                "Assets/Art/pgbundle/UI/package_tiaozhanui/TiaoZhanUI.prefab");

            m_mapUIPath.Add("skillui",
                "Assets/Art/pgbundle/UI/package_skillui/SkillUI.prefab");

            m_mapUIPath.Add("shopui",
                "Assets/Art/pgbundle/UI/package_shop/LobbyShopUI.prefab");

            m_mapUIPath.Add("petui",
                "Assets/Art/pgbundle/UI/package_petui/PetUI.prefab");

            m_mapUIPath.Add("heroui",
                "Assets/Art/pgbundle/UI/package_heroui/HeroUI.prefab");

            m_mapUIPath.Add("dlc",
                "Assets/Art/pgbundle/UI/package_dlc/DLCUI.prefab");

            m_mapUIPath.Add("chuangguanui",
                "Assets/Art/pgbundle/UI/package_chuangguanui/LobbyChuangGuanUI.prefab");

            m_mapUIPath.Add("chengjiuui",
                "Assets/Art/pgbundle/UI/package_chengjiuui/ChengJiuUI.prefab");

            m_mapUIPath.Add("lobbyui",
                "Assets/Art/pgbundle/UI/package_lobbyui/LobbUINew.prefab");

            m_mapUIPath.Add("cdkui",
                "Assets/Art/pgbundle/UI/package_cdkey/CDKeyUI.prefab");

            m_mapUIPath.Add("pingjiaui",
                "Assets/Art/pgbundle/UI/package_pingjiaui/PingJiaBoxUI.prefab");


            m_mapUIPath.Add("showlobbyherodataui",
                "Assets/Art/pgbundle/UI/package_showplayerdata/ShowLobbyHeroDataUI.prefab");


            m_mapUIPath.Add("pauseinlobbyui",
                "Assets/Art/pgbundle/UI/package_lobbyui/PauseInLobbyUI.prefab");

            m_mapUIPath.Add("showplayerdataui",
    "Assets/Art/pgbundle/UI/package_showplayerdata/ShowPlayerDataUI.prefab");

            m_mapUIPath.Add("unlocksceneui",
"Assets/Art/pgbundle/UI/package_dlc/UnLockSceneUI.prefab");

            m_mapUIPath.Add("chuangguang",
"Assets/Art/pgbundle/UI/package_chuangguang/Chuangguang.prefab");

            m_mapUIPath.Add("loading",
"Assets/Art/pgbundle/UI/package_loadingui/Loading.prefab");

            m_mapUIPath.Add("tipsui",
"Assets/Art/pgbundle/UI/package_tipsui/TipsUI.prefab");

            m_mapUIPath.Add("messageboxui",
"Assets/Art/pgbundle/UI/package_messagebox/MessageBoxUI.prefab");

            m_mapUIPath.Add("admessageboxui",
"Assets/Art/pgbundle/UI/package_admessagebox/ADMessageBoxUI.prefab");

            m_mapUIPath.Add("spreawardui",
"Assets/Art/pgbundle/UI/package_reawardui/SpReawardUI.prefab");
        }

        /// <summary>
        /// Returns null for an unknown key; windows store the result in UI_PATH, so an unknown key
        /// leaves a null path for LoadResource to load.
        /// </summary>
        public string GetUIPath(string strKey)
        {
            if (m_mapUIPath.ContainsKey(strKey))
            {
                return m_mapUIPath[strKey];
            }

            return null;
        }
    }
}
