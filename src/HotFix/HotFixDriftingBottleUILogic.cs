/*
 * Tops the saved drifting-bottle list back up to four records when fewer are saved, rolling each
 * new bottle's type against configured drop thresholds. It then rebuilds one prefab item per saved
 * record and places it along a path of hour markers by its remaining time; bottles whose time has
 * run out go under the beach group. Clicking a bottle with no time left queues a reward-claim
 * command. The reply handler opens the reward view, destroys the matching item, drops its save
 * record and rebuilds the rest. InitLoadSucceeObj must run before any placement, since it fills
 * the marker list and beach group that SetPositon reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HotFix;

namespace HotFix
{
    /// <summary>
    /// 漂流瓶UI管理类
    /// </summary>
    public class HotFixDriftingBottleUILogic : HotFixUIBase
    {
        /// <summary>
        /// 漂流瓶对象列表
        /// </summary>
        List<HotFixDriftingBottleItem> m_ltHotFixDriftingBottleItem = new List<HotFixDriftingBottleItem>();
        /// <summary>
        /// Static field, so every instance of this logic shares one generator, created when the
        /// class is first used.
        /// </summary>
        static System.Random m_aRandom = new System.Random();

        /// <summary>
        /// Created in InitLoadSucceeObj; GetDriftingBottleReward sets its reward SN before opening
        /// it.
        /// </summary>
        public HotFixRewardUILogic m_aHotFixRewardUILogic;

        /// <summary>
        /// Hour markers in the order added in InitLoadSucceeObj; SetPositon pairs index 0..5 with
        /// the OneHour..TwentyOneHour thresholds.
        /// </summary>
        public List<GameObject> m_aQuaHours = new List<GameObject>();

        /// <summary>
        /// 关闭UI事件
        /// </summary>
        public Action OnHotFixDriftingBottleUICloseEvent;

        /// <summary>
        /// 返回按钮
        /// </summary>
        public Button m_aDriftingBottle_ButtonBack;

        /// <summary>
        /// 停泊区
        /// </summary>
        public GameObject m_aBeach_Group;

        #region -----------------覆盖父类方法-------------------

        /// <summary>
        /// 加载成功之后的初始化
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            // The reward view is a separate logic object owned by this window, built once here.
            m_aHotFixRewardUILogic = new HotFixRewardUILogic();
            m_aHotFixRewardUILogic.Init();

            //返回按钮
            m_aDriftingBottle_ButtonBack = Find("DriftingBottle_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aDriftingBottle_ButtonBack, OnDriftingBottle_ButtonBackClick);

            // Add order is significant: SetPositon interpolates between neighbouring entries by
            // index, so reordering these calls moves bottles onto the wrong segment.
            m_aQuaHours.Add(Find("hours_1").gameObject);
            m_aQuaHours.Add(Find("hours_2").gameObject);
            m_aQuaHours.Add(Find("hours_3").gameObject);
            m_aQuaHours.Add(Find("hours_6").gameObject);
            m_aQuaHours.Add(Find("hours_12").gameObject);
            m_aQuaHours.Add(Find("hours_21").gameObject);

            //沙滩区
            m_aBeach_Group = Find("Beach_Group").gameObject;
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        protected override void AddListener()
        {
            base.AddListener();
            // While registered, every CmdType_RequestDriftingBottle reply is routed to
            // GetDriftingBottleReward; RemoveListener must pass the same delegate and type to
            // unregister it.
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(GetDriftingBottleReward, HotFixCommandType.CmdType_RequestDriftingBottle);
        }

        /// <summary>
        /// 去除监听
        /// </summary>
        protected override void RemoveListener()
        {
            base.RemoveListener();
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(GetDriftingBottleReward, HotFixCommandType.CmdType_RequestDriftingBottle);
        }
        #endregion


        #region 各种按钮点击事件

        /// <summary>
        /// 返回按钮点击事件
        /// </summary>
        private void OnDriftingBottle_ButtonBackClick()
        {
            // Raises the close event only if something subscribed, then closes the window.
            OnHotFixDriftingBottleUICloseEvent?.Invoke();
            Close();
        }
        #endregion

        /// <summary>
        /// 初始化UI
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            // The window path is resolved by key through the UI manager, not hard-coded here.
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixDriftingBottleui");
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            base.Open();
            // Bottles are rebuilt on every open, so save data changed while the window was closed
            // is shown.
            InitDriftingBottle();
        }

        /// <summary>
        /// 初始化漂流瓶
        /// </summary>
        public void InitDriftingBottle()
        {
            UnityEngine.Debug.Log("GameData.Instance.m_aSaveData.m_ltDriftingBottleSaveData.Count::::" + GameData.Instance.m_aSaveData.m_ltDriftingBottleSaveData.Count);
            //随机不满4个的时候再增加
            while (GameData.Instance.m_aSaveData.m_ltDriftingBottleSaveData.Count < 4)
            {
                // One generator serves every bottle, so bottles made in the same tick roll apart.
                // The roll is rounded to 4 places, for example 0.73519 becomes 0.7352.
                double probability = System.Math.Round(m_aRandom.NextDouble(), 4);
                // Stays 0 if the roll exceeds no threshold, and the design lookup below then runs
                // with SN 0.
                int nItemSN = 0;
                // Thresholds are scanned in list order and the first one strictly below the roll
                // picks index i; e.g. thresholds [0.9, 0.5, 0.0] with roll 0.7352 fail at 0.9 and
                // match 0.5, so i is 1.
                for (int i = 0; i < GameRunTimeData.Instance.m_aConfigData.ltDriftingBottleDropw.Count; i++)
                {
                    if (probability > GameRunTimeData.Instance.m_aConfigData.ltDriftingBottleDropw[i])
                    {
                        int index = 0;
                        // The bottle SN is the i-th key of the bottle design table in its
                        // enumeration order, so the threshold list must be ordered to match those
                        // keys.
                        foreach (int value in GameRunTimeData.Instance.GetLtDesignDataBaseByType(T_DesignData.DesignData_DriftingBottle).Keys)
                        {
                            if (index++ == i)
                            {
                                nItemSN = value;
                                break;
                            }
                        }
                        // Stops at the first matching threshold so lower thresholds cannot
                        // override it.
                        break;
                    }
                }
                // nTime is read as hours; the expiry is local now plus nTime, e.g. nTime 6 rolled
                // at 10:00 expires at 16:00.
                int nTime = GameRunTimeData.Instance.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.DesignData_DriftingBottle, nItemSN).nTime;
                GameData.Instance.AddDriftingBottleItem(MyTools.GetSaveGeneralID(), nItemSN, (DateTime.Now).AddHours(nTime));
            }
            //先删掉之前的
            foreach (HotFixDriftingBottleItem item in m_ltHotFixDriftingBottleItem)
            {
                // Old objects are destroyed before rebuilding so repeated calls don't stack
                // duplicate bottles.
                ResouceLoadManager.Instance.DestroyObj(item.m_aObj);
            }
            m_ltHotFixDriftingBottleItem.Clear();

            //创建新的
            foreach (DriftingBottleSaveData saveData in GameData.Instance.m_aSaveData.m_ltDriftingBottleSaveData)
            {
                // One prefab instance per save record, parented to the window root before
                // placement.
                GameObject aObject = ResouceLoadManager.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_driftingbottleui/DriftingBottle.prefab", null);
                aObject.transform.SetParent(m_aUIObj.transform);
                DesignDriftingBottleData designDriftingBottleData = GameRunTimeData.Instance.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.DesignData_DriftingBottle, saveData.m_nItemSN);
                // m_tOverTime holds a DateTime in ToBinary form; remaining time is expiry minus
                // now and is zero or negative once expired.
                TimeSpan time = DateTime.FromBinary(saveData.m_tOverTime) - DateTime.Now;
                aObject.transform.localScale = Vector3.one;
                // SetPositon may reparent the object to the beach group, so the sibling move below
                // applies under whichever parent it ends up in.
                SetPositon(time, aObject);
                aObject.transform.SetAsLastSibling();
                HotFixDriftingBottleItem aHotFixDriftingBottleItem = new HotFixDriftingBottleItem(aObject.transform);
                // Callbacks are wired before SetData so the item can report from its first data
                // assignment.
                aHotFixDriftingBottleItem.OnImageButtonClickEvent = OnImageButtonClickEvent;
                aHotFixDriftingBottleItem.TimeOverEvent = TimeOverEvent;
                aHotFixDriftingBottleItem.SetData(saveData);
                m_ltHotFixDriftingBottleItem.Add(aHotFixDriftingBottleItem);
            }
        }


        /// <summary>
        /// 放到过期区
        /// </summary>
        /// <param name="obj">Object.</param>
        private void TimeOverEvent(Transform obj)
        {
            // Expired bottles are reparented under the beach group.
            obj.SetParent(m_aBeach_Group.transform);
        }

        /// <summary>
        /// 漂流瓶点击事件
        /// </summary>
        /// <param name="aHotFixDriftingBottleItem">Item.</param>
        private void OnImageButtonClickEvent(HotFixDriftingBottleItem aHotFixDriftingBottleItem)
        {
            // Ticks of zero or less mean the bottle's time has run out and it can be claimed.
            if (aHotFixDriftingBottleItem.m_aTimeSpan.Ticks <= 0)
            {
                Cmd_GetDriftingBottleRewardTest aCmd_GetDriftingBottleReward = new Cmd_GetDriftingBottleRewardTest();
                // The bottle's m_nOnlySn is sent as uniqueID; the reply handler matches items by
                // the uniqueID it carries.
                aCmd_GetDriftingBottleReward.uniqueID = aHotFixDriftingBottleItem.aDriftingBottleSaveData.m_nOnlySn;
                HotFixSingleton<HotFixCommandManager>.Instance.VQueueCommand(aCmd_GetDriftingBottleReward);
            }
            else
            {
                // Still waiting: only a message box is shown and nothing is queued.
                Singleton<UIManager>.Instance.OpenMessageBoxOne("心急吃不了热豆腐哦兄嘚~", null);
            }
        }

        /// <summary>
        /// 获取漂流瓶奖励
        /// </summary>
        /// <param name="cmd">Cmd.</param>
        private void GetDriftingBottleReward(HotFixIEngineCommandData cmd)
        {
            // The reward view grants the reward of the reply's reward SN.
            Cmd_RequestDriftingBottleRewardTest aCommand = cmd as Cmd_RequestDriftingBottleRewardTest;
            //打开领取奖励界面
            m_aHotFixRewardUILogic.nRewardSN = aCommand.nRe;
            // The reward view is opened before the matching bottle is removed.
            m_aHotFixRewardUILogic.Open();

            foreach (HotFixDriftingBottleItem aHotFixDriftingBottleItem in m_ltHotFixDriftingBottleItem)
            {
                // Items are matched on m_nOnlySn against the reply's uniqueID; if none matches,
                // the list and save data stay as they are.
                if (aHotFixDriftingBottleItem.aDriftingBottleSaveData.m_nOnlySn == aCommand.uniqueID)
                {
                    ResouceLoadManager.Instance.DestroyObj(aHotFixDriftingBottleItem.m_aObj);
                    GameData.Instance.SubDriftingBottleItem(aHotFixDriftingBottleItem.aDriftingBottleSaveData.m_nOnlySn);
                    // InitDriftingBottle below clears and refills this same list, which is only
                    // workable because the loop breaks right after and the enumerator is never
                    // advanced again.
                    m_ltHotFixDriftingBottleItem.Remove(aHotFixDriftingBottleItem);
                    // Rolls a replacement so the save list is back at four, and rebuilds every
                    // item from save data.
                    InitDriftingBottle();
                    break;
                }
            }
        }

        /// <summary>
        /// 设置漂流瓶位置
        /// </summary>
        public void SetPositon(TimeSpan time, GameObject a)
        {
            // Expired: moved under the beach group with scale reset after reparenting, and no path
            // position is applied.
            if (time.Ticks <= 0)
            {
                a.transform.SetParent(m_aBeach_Group.transform);
                a.transform.localScale = Vector3.one;
                return;
            }
            // PublicConst thresholds are compared against Ticks, so they are tick counts; one hour
            // or less sits exactly on the first marker.
            if (time.Ticks <= PublicConst.OneHour)
            {
                a.transform.position = m_aQuaHours[0].transform.position;
            }
            else if (time.Ticks <= PublicConst.TwoHour)
            {
                // Linear interpolation between neighbouring markers: with 1.5 hours left, rate is
                // (1.5h−1h)/(2h−1h) = 0.5, halfway from hours_1 to hours_2.
                float rate = (float)(time.Ticks - PublicConst.OneHour) / (float)(PublicConst.TwoHour - PublicConst.OneHour);
                a.transform.position = (m_aQuaHours[1].transform.position - m_aQuaHours[0].transform.position) * rate + m_aQuaHours[0].transform.position;
            }
            else if (time.Ticks <= PublicConst.ThreeHour)
            {
                // Same interpolation on the two-to-three-hour segment, from marker 1 toward marker
                // 2.
                float rate = (float)(time.Ticks - PublicConst.TwoHour) / (float)(PublicConst.ThreeHour - PublicConst.TwoHour);
                a.transform.position = (m_aQuaHours[2].transform.position - m_aQuaHours[1].transform.position) * rate + m_aQuaHours[1].transform.position;
            }
            else if (time.Ticks <= PublicConst.SixHour)
            {
                // Three to six hours: the rate spans a three-hour segment, so 4.5 hours left gives
                // rate 0.5.
                float rate = (float)(time.Ticks - PublicConst.ThreeHour) / (float)(PublicConst.SixHour - PublicConst.ThreeHour);
                a.transform.position = (m_aQuaHours[3].transform.position - m_aQuaHours[2].transform.position) * rate + m_aQuaHours[2].transform.position;
            }
            else if (time.Ticks <= PublicConst.TwelveHour)
            {
                // Six to twelve hours interpolates from marker 3 toward marker 4.
                float rate = (float)(time.Ticks - PublicConst.SixHour) / (float)(PublicConst.TwelveHour - PublicConst.SixHour);
                a.transform.position = (m_aQuaHours[4].transform.position - m_aQuaHours[3].transform.position) * rate + m_aQuaHours[3].transform.position;
            }
            else if (time.Ticks <= PublicConst.TwentyOneHour)
            {
                // Twelve to twenty-one hours is the last segment; with more time left than
                // TwentyOneHour no branch matches and the position is left as loaded.
                float rate = (float)(time.Ticks - PublicConst.TwelveHour) / (float)(PublicConst.TwentyOneHour - PublicConst.TwelveHour);
                a.transform.position = (m_aQuaHours[5].transform.position - m_aQuaHours[4].transform.position) * rate + m_aQuaHours[4].transform.position;
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            // Forwards the frame delta to every live bottle item.
            foreach (HotFixDriftingBottleItem item in m_ltHotFixDriftingBottleItem)
            {
                item.Tick(deltaTime);
            }
        }
    }
}
