/*
 * Runs the task window with two tabs: a daily list built from plainly instantiated rows, and a
 * main list shown through a LoopScrollRect that recycles cells. Each opening rebuilds both lists
 * from TaskManager's sorted save data, and the daily rebuild also refreshes the chest progress
 * text. Row clicks come back here. A claim opens the shared reward window, marks the task received
 * and rebuilds that list; a jump closes this window and raises an event chosen by task type. The
 * back button pushes finished-task counts to RedManager before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    /// <summary>
    /// Snapshot of one main task's save state, handed to the scroll cells.
    /// </summary>
    public class TaskData
    {
        public int sn;
        public int m_nCurCount;
        public bool bFinish;
        public bool bReceive;
    }
    public class HotFixTaskUILogic : HotFixUIBase
    {
        public Action CloseEvent;
        /// <summary>
        /// Daily row wrappers, kept so EveryDayInit can destroy their objects before rebuilding.
        /// </summary>
        public List<HotFixTaskEveryDayItem> m_ltHotFixTaskEveryDayItem = new List<HotFixTaskEveryDayItem>();
        /// <summary>
        /// One reward window reused for task and chest rewards; nRewardSN must be set before each
        /// Open.
        /// </summary>
        public HotFixRewardUILogic m_aHotFixRewardUILogic;
        public Button m_aTask_ButtonBack; //Button
        public Toggle[] m_ltToggle = new Toggle[2]; //Toggle
        public GameObject m_aEveryDay_Content; //GameObject
        public GameObject m_aTask_EveryDay; //GameObject
        public Text m_aBaoXiang_JinDu; //Text
        public Button m_aBaoXiang_ButtonLingjiang; //Button
        public GameObject m_aTask_Main; //GameObject
        public LoopScrollRect m_aMain_View; //LoopScrollRect
        
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            // Created and initialised once here, so both claim handlers and the chest button can
            // open it.
            m_aHotFixRewardUILogic = new HotFixRewardUILogic();
            m_aHotFixRewardUILogic.Init();
            m_aTask_ButtonBack = Find("Task_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aTask_ButtonBack, OnTask_ButtonBackClick);
            m_ltToggle[0] = Find("ToggleGroup_EveryDay").GetComponent<Toggle>();
            m_ltToggle[1] = Find("ToggleGroup_Main").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_ltToggle[0], OnToggleGroup_EveryDayValueChanged);
            HotFixTools.ToggleAddlistener(m_ltToggle[1], OnToggleGroup_ToggleGroup_Main);
            m_aEveryDay_Content = Find("EveryDay_Content").gameObject;
            m_aTask_EveryDay = Find("Task_EveryDay").gameObject;
            m_aBaoXiang_JinDu = Find("BaoXiang_JinDu").GetComponent<Text>();
            m_aBaoXiang_ButtonLingjiang = Find("BaoXiang_ButtonLingjiang").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aBaoXiang_ButtonLingjiang, OnBaoXiang_ButtonLingjiangClick);
            m_aTask_Main = Find("Task_Main").gameObject;
            m_aMain_View = Find("Main_View").GetComponent<LoopScrollRect>();
            
            
        }

        /// <summary>
        /// Refuses once today's chest is marked received. Otherwise it counts today's finished
        /// tasks and grants the chest only when the count reaches nNeedFinishTaskNum, marking it
        /// received before opening the reward. Example: a target of 5 with 3 finished shows a
        /// message with 2 remaining.
        /// </summary>
        private void OnBaoXiang_ButtonLingjiangClick()
        {
            if (Singleton<GameData>.Instance.m_aSaveData.bMeiRiBaoXiangReceive)
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne("里辣么贪,里*知道吗");
                return;
            }
            int nCount = 0;
            var ltTasks = Singleton<GameData>.Instance.GetAllTodayTaskData();
            for (int i = 0; i < ltTasks.Count; i++)
            {
                if (ltTasks[i].bFinish)
                {
                    nCount++;
                }
            }

            if (nCount >= Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum)
            {
                Singleton<GameData>.Instance.SetMeiRiBaoXiangReceive();
                m_aHotFixRewardUILogic.nRewardSN = PublicConst.MeiRiBaoXiangRewardSN;
                m_aHotFixRewardUILogic.Open();
            }
            else
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(string.Format("还差{0}个活儿呢小zei，加把劲儿行吧？"
                    , Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum - nCount));
            }
        }

        /// <summary>
        /// Each toggle drives only its own panel, from its own value.
        /// </summary>
        private void OnToggleGroup_EveryDayValueChanged(bool arg0)
        {
            if (arg0)
            {
                m_aTask_EveryDay.SetActive(true);
            }
            else
            {
                m_aTask_EveryDay.SetActive(false);
            }
        }
        
        private void OnToggleGroup_ToggleGroup_Main(bool arg0)
        {
            if (arg0)
            {
                m_aTask_Main.SetActive(true);
            }
            else
            {
                m_aTask_Main.SetActive(false);
            }
        }

        /// <summary>
        /// Pushes today's and main finished-task counts to RedManager under the two lobby keys,
        /// closes, then notifies the owner.
        /// </summary>
        private void OnTask_ButtonBackClick()
        {
            int nT = Singleton<GameData>.Instance.GetTaskEverydaySucceedNum();
            int nL = Singleton<GameData>.Instance.GetTaskMainSucceedNum();
            
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.task.everyday", nT);
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.task.main", nL);

            Close();
            CloseEvent?.Invoke();
        }

        /// <summary>
        /// Rebuilds both tabs on every opening, so progress made elsewhere is shown.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }

        private void DevInit()
        {
            EveryDayInit();
            MainInit();
        }

        /// <summary>
        /// Copies each main task that ShowOrNot accepts into a fresh TaskData list, then refills
        /// the scroll view from its first cell.
        /// </summary>
        private void MainInit()
        {
            List<TaskSaveData> ltAllTasks = Singleton<TaskManager>.Instance.SortTaskMainData();
            m_ltTaskData.Clear();

            for (int j = 0; j < ltAllTasks.Count; j++)
            {
                if (Singleton<TaskManager>.Instance.ShowOrNot(ltAllTasks[j].m_nSN))
                {
                    TaskData aTaskData = new TaskData();
                    aTaskData.sn = ltAllTasks[j].m_nSN;
                    aTaskData.m_nCurCount = ltAllTasks[j].m_nCurCount;
                    aTaskData.bFinish = ltAllTasks[j].bFinish;
                    aTaskData.bReceive = ltAllTasks[j].bReceive;
                    m_ltTaskData.Add(aTaskData);
                }
            }

            SetLoopScrollData(m_ltTaskData,true);
        }

        /// <summary>
        /// Backing list for the main view, cleared and refilled by MainInit.
        /// </summary>
        public List<TaskData> m_ltTaskData = new List<TaskData>();

        /// <summary>
        /// Count and data are set before the cells are rebuilt. RefillCells rebuilds from the
        /// start, while RefreshCells reapplies data to the current cells. The item events are
        /// assigned rather than added, so repeated calls keep one handler each. ToArray passes a
        /// separate array, so later list changes are not seen until this runs again.
        /// </summary>
        void SetLoopScrollData(List<TaskData> arr, bool bRefill)
        {
            m_aMain_View.totalCount = arr.Count;
            m_aMain_View.SetObjectsToFill(arr.ToArray(), OnSetScrollCellContent);
            m_aMain_View.OnAddNewItemEvent = OnAddNewItemEvent;
            m_aMain_View.OnDelItemEvent = OnDelItemEvent;
            
            if (bRefill)
            {
                m_aMain_View.RefillCells();
            }
            else
            {
                m_aMain_View.RefreshCells();
            }
        }

        /// <summary>
        /// Maps a cell object's name to its wrapper; cells are looked up by name, so each live cell
        /// needs a distinct name.
        /// </summary>
        private Dictionary<string, HotFixTaskMainItem> mapLoopItem = new Dictionary<string, HotFixTaskMainItem>();

        private void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Remove(aObj.name);
            }
        }

        /// <summary>
        /// Wraps a newly created cell and replaces any wrapper already stored under the same name.
        /// Its LingJiang callback binds the two-argument overload, chosen by the Action&lt;int,
        /// bool&gt; field type.
        /// </summary>
        private void OnAddNewItemEvent(GameObject aObj)
        {
            HotFixTaskMainItem aHotFixTaskMainItem = new HotFixTaskMainItem(aObj.transform);
            aHotFixTaskMainItem.OnItem_ButtonLingJiangClickEvent = OnItem_ButtonLingJiangClickEvent;
            aHotFixTaskMainItem.OnItem_ButtonTiaoZhuanClickEvent = OnItem_ButtonTiaoZhuanClickEvent;
            if (!mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Add(aObj.name, aHotFixTaskMainItem);
            }
            else
            {
                mapLoopItem[aObj.name] = aHotFixTaskMainItem;
            }
        }

        /// <summary>
        /// A cell with no stored wrapper gets no content.
        /// </summary>
        private void OnSetScrollCellContent(Transform aTran, object a, int idx)
        {
            if (mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(a);
            }
        }

        /// <summary>
        /// Destroys the previous rows, then creates a row, in sorted order, for each today task
        /// whose conditions TaskManager reports met. Example: 2 of 4 counted gives a slider value
        /// of 0.5.
        /// </summary>
        private void EveryDayInit()
        {
            List<TaskSaveData> ltAllTasks = Singleton<TaskManager>.Instance.SortTaskTodayData();
            foreach (var n in m_ltHotFixTaskEveryDayItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(n.m_aObj);
            }

            m_ltHotFixTaskEveryDayItem.Clear();

            for (int j = 0; j < ltAllTasks.Count; j++)
            {
                if (Singleton<TaskManager>.Instance.WhetherTheConditionsAreMet(ltAllTasks[j].m_nSN))
                {
                    DesignTaskData aDesignTaskData
                        = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskData>(T_DesignData.Task, ltAllTasks[j].m_nSN);
                    GameObject aTaskEveryDayItem = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_taskui/EveryDay_Item.prefab", m_aEveryDay_Content.transform);
                    HotFixTaskEveryDayItem aHotFixTaskEveryDayItem = new HotFixTaskEveryDayItem(aTaskEveryDayItem.transform);
                    // Binds the one-argument claim overload, matching the Action<int> field.
                    aHotFixTaskEveryDayItem.OnItem_ButtonLingJiangClickEvent = OnItem_ButtonLingJiangClickEvent;
                    aHotFixTaskEveryDayItem.OnItem_ButtonTiaoZhuanClickEvent = OnItem_ButtonTiaoZhuanClickEvent;
                    float fValue = (float)ltAllTasks[j].m_nCurCount / (float)aDesignTaskData.nFinishCondition_Count;
                    aHotFixTaskEveryDayItem.SetData(aDesignTaskData.name, fValue, ltAllTasks[j].bFinish, ltAllTasks[j].m_nSN, ltAllTasks[j].bReceive);
                    m_ltHotFixTaskEveryDayItem.Add(aHotFixTaskEveryDayItem);
                }
            }

            InitBaoXiang();
        }

        /// <summary>
        /// Raised after this window has closed, to lead to another screen; the TiaoZhuan handler
        /// picks which one by task type.
        /// </summary>
        public Action<DesignTaskData> TiaoZhuanHeroUIEvent;
        public Action<DesignTaskData> TiaoZhuanSkillUIEvent;
        public Action TiaoZhuanChuangGuanUIEvent;
        public Action TiaoZhuanKaiBaoUIEvent;

        /// <summary>
        /// Closes first, then routes by eTaskType. Hero star-up goes to the hero event, hero or
        /// skill level-up to the skill event, and solo and record counts show only a message.
        /// Tollgate and box counts raise their own events, and any other type just closes the
        /// window.
        /// </summary>
        private void OnItem_ButtonTiaoZhuanClickEvent(int sn)
        {
            Close();
            DesignTaskData aDesignTaskData = Singleton<GameData>.Instance.GetTaskDesignDataBySN(sn);
            switch (aDesignTaskData.eTaskType)
            {
                case T_TaskType.HeroStarUpCount:
                    TiaoZhuanHeroUIEvent?.Invoke(aDesignTaskData);
                    break;
                case T_TaskType.HeroLevelUpCount:
                case T_TaskType.SkillLevelUpCount:
                    TiaoZhuanSkillUIEvent?.Invoke(aDesignTaskData);
                    break;
                case T_TaskType.SoloCount:
                case T_TaskType.RecordCount:
                    Singleton<UIManager>.Instance.OpenMessageBoxOne("挑一个模式吧");
                    break;
                case T_TaskType.TollgateCount:
                    TiaoZhuanChuangGuanUIEvent?.Invoke();
                    break;
                case T_TaskType.TodayOpenBoxCount:
                    TiaoZhuanKaiBaoUIEvent?.Invoke();
                    break;

            }
        }

        /// <summary>
        /// Shows today's finished tasks against nNeedFinishTaskNum, capped so the text never
        /// exceeds the target: 7 finished with a target of 5 shows 5 / 5.
        /// </summary>
        private void InitBaoXiang()
        {
            int nCount = 0;
            var ltTasks = Singleton<GameData>.Instance.GetAllTodayTaskData();
            for (int i = 0; i < ltTasks.Count; i++)
            {
                if (ltTasks[i].bFinish)
                {
                    nCount++;
                }
            }

            if (nCount > Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum)
            {
                nCount = Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum;
            }
            m_aBaoXiang_JinDu.text = nCount.ToString() + " / " + Singleton<GameRunTimeData>.Instance.m_aConfigData.nNeedFinishTaskNum.ToString();
        }

        /// <summary>
        /// Daily claim: opens the task's reward, marks it received with the main-task flag false,
        /// and rebuilds the daily rows, which also refreshes the chest progress.
        /// </summary>
        private void OnItem_ButtonLingJiangClickEvent(int sn)
        {
            DesignTaskData aDesignTaskData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskData>(T_DesignData.Task, sn);
            m_aHotFixRewardUILogic.nRewardSN = aDesignTaskData.nRandomRewardSN;
            m_aHotFixRewardUILogic.Open();
            Singleton<TaskManager>.Instance.SetTaskReceive(sn, false);
            EveryDayInit();
        }

        /// <summary>
        /// Main claim: adds the follow-up task when nTaskAfterSN is not 0, before marking this one
        /// received, then refills the main list so the new task can appear.
        /// </summary>
        private void OnItem_ButtonLingJiangClickEvent(int sn, bool bMain)
        {
            DesignTaskData aDesignTaskData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTaskData>(T_DesignData.Task, sn);
            if (aDesignTaskData.nTaskAfterSN != 0)
            {
                Singleton<TaskManager>.Instance.AddTaskMainData(aDesignTaskData.nTaskAfterSN);
            }
            m_aHotFixRewardUILogic.nRewardSN = aDesignTaskData.nRandomRewardSN;
            m_aHotFixRewardUILogic.Open();
            Singleton<TaskManager>.Instance.SetTaskReceive(sn, bMain);
            MainInit();
        }

        /// <summary>
        /// Registers the window at menu level, with its asset path looked up by key.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu; 
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixtask");
        }
    }
}
