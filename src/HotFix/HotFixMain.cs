/*
 * Keeps the login and zone endpoints and the chosen TCP host and port as mutable statics, and
 * starts the hot-fix layer. Start times a loop of Vector2.Distance calls and logs the result. It
 * then hooks the host's Main update and quit callbacks to the static methods here, creates and
 * registers the network listener, and switches to the login scene. OnUpdate relies on Start having
 * created the listener. It ticks the listener, the command manager, logic and UI in that order,
 * and on quit the listener's registrations are removed.
 */
using UnityEngine;

namespace HotFix
{
    public static class HotFixPublicConst
    {
        /// <summary>
        /// 登录地址
        /// </summary>
        public static string loginWebUrl = "http://203.0.113.10:8980/user_login/login";
        /// <summary>
        /// 选区列表
        /// </summary>
        public static string zonegroupWebUrl = "http://203.0.113.10:8980/zone/zonegroup";
        /// <summary>
        /// 选区请求
        /// </summary>
        public static string selectzoneWebUrl = "http://203.0.113.10:8980/zone/selectzone";
        /// <summary>
        /// 选择的地址
        /// </summary>
        public static string TcpUrl = "";
        /// <summary>
        /// 选择的端口
        /// </summary>
        public static int nPort = 0;

    }

    public class HotFixMain 
    {
        public static HotFixMain Instance;

        /// <summary>
        /// Created once in Start and shared by the update and quit callbacks.
        /// </summary>
        private static HotFixClientToNet m_aHotFixClientToNet;

        public static void Start()
        {
            Debug.Log("HotFixMain Start ");

            long startTime = System.DateTime.Now.Ticks;

            System.Diagnostics.Stopwatch ss = new System.Diagnostics.Stopwatch();
            ss.Start();
            // Runs 50000 distance calls between two fixed points so the elapsed time gives a rough
            // speed measure.
            for (int i = 0; i < 50000; ++i)
            {
                Vector2 dt = new Vector2(1, 1.2f);
                Vector2 to = new Vector2(2.6f, 1.2f);
                Vector2.Distance(dt, to);
            }
            ss.Stop();

            // DateTime ticks are 100 ns each, so dividing by 10000 gives milliseconds. For
            // example, 123456 ticks gives 12.3456 ms. The span runs from startTime and so also
            // covers the Stopwatch start and stop.
            float jetsTime = (float)((System.DateTime.Now.Ticks - startTime) / 10000.0);

            Debug.Log("HotFix Test " + jetsTime.ToString());
            MyLog.Log("111111HotFix Test " + jetsTime.ToString());

            // The hooks are assigned before the listener is created, so a callback that ran in
            // between would find m_aHotFixClientToNet still null.
            Main.OnApplicationQuitAction = OnApplicationQuitAction;
            Main.OnFixedUpdate = OnFixedUpdate;
            Main.OnLateUpdate = OnLateUpdate;
            Main.OnUpdate = OnUpdate;
            m_aHotFixClientToNet = new HotFixClientToNet();
            m_aHotFixClientToNet.AddListener();
            // The login scene is entered only after the listeners are registered.
            HotFixSingleton<HotFixLogicManager>.Instance.ChangeToSceneByType((int)HotFixT_LogicSceneType.E_Login);

        }

        static void OnUpdate()
        {

            m_aHotFixClientToNet.Tick(Time.deltaTime);
            // The command manager is ticked after the listener, so commands queued by delayed
            // listener work are seen in the same frame.
            HotFixSingleton<HotFixCommandManager>.Instance.VTick(2000);
            HotFixSingleton<HotFixLogicManager>.Instance.Tick(Time.deltaTime);
            HotFixSingleton<HotFixUIManager>.Instance.Tick(Time.deltaTime);
        }

        static void OnLateUpdate()
        {
        }

        static void OnFixedUpdate()
        {
        }

        static void OnApplicationQuitAction()
        {
            // The null check covers a quit that happens before Start has created the listener.
            if (m_aHotFixClientToNet != null)
            {
                m_aHotFixClientToNet.RemoveListener();
            }
        }

    }
}
