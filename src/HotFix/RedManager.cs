/*
 * Keeps a tree of red-dot nodes built from the dot-separated paths in ltTreeList, all under the
 * root "Lobby". The tree is built once, when the singleton initializes. InitRedSystem reads the
 * current counts from GameData and writes them into the matching nodes through SetInvoke. UI code
 * registers one callback per node with SetRedPointNodeCallBack and has to remove it with
 * RemoveRedPointNodeCallBack. Each of these calls finds its node through GetRedPointNodeByPath,
 * which walks the path one segment at a time from the root, and logs and returns null when a
 * segment is unknown.
 */
using System;
using System.Collections.Generic;

namespace HotFix
{

    /// <summary>
    /// Dot-separated node paths; the first segment must be the root name.
    /// </summary>
    public class RedConstant
    {
        public const string redLobby = "Lobby";

        public const string redSkill = "Lobby.skill";
        public const string redTask = "Lobby.task";
        public const string redTaskEveryday = "Lobby.task.everyday";
        public const string redTaskMain = "Lobby.task.main";
        public const string redHero = "Lobby.hero";
    }
    public class RedManager : HotFixSingleton<RedManager>
    {

        /// <summary>
        /// InitRedPonitTreeNode creates missing intermediate nodes, so list order does not matter.
        /// A path that is not in this list cannot be found later.
        /// </summary>
        private List<string> ltTreeList = new List<string>
        {
            RedConstant.redLobby,
            RedConstant.redHero,

            RedConstant.redTask,
            RedConstant.redTaskEveryday,
            RedConstant.redTaskMain,

            RedConstant.redSkill,
        };
        /// <summary>
        /// 红点树
        /// </summary>
        private RedPointNode m_aRoot = null;


        protected override void InitSingleton()
        {
            base.InitSingleton();
            InitRedPonitTreeNode();
        }

        /// <summary>
        /// Sets counts only on the four nodes below; redLobby and redTask receive no count directly
        /// here.
        /// </summary>
        public void InitRedSystem()
        {
            int nSkillUp = Singleton<GameData>.Instance.GetCanUpSkillNum();
            int nHeroUp = Singleton<GameData>.Instance.GetCanUpHeroNum();
            int nEverydayTask = Singleton<GameData>.Instance.GetTaskEverydaySucceedNum();
            int nMainTask = Singleton<GameData>.Instance.GetTaskMainSucceedNum();

            SetInvoke(RedConstant.redSkill, nSkillUp);
            SetInvoke(RedConstant.redHero, nHeroUp);
            SetInvoke(RedConstant.redTaskEveryday, nEverydayTask);
            SetInvoke(RedConstant.redTaskMain, nMainTask);
        }

        /// <summary>
        /// 从字符串列表 生成初始化树
        /// </summary>
        private void InitRedPonitTreeNode()
        {
            //先生成root node
            m_aRoot = new RedPointNode();
            m_aRoot.nodeName = RedConstant.redLobby;

            foreach (var strPath in ltTreeList)
            {
                RedPointNode temp = m_aRoot;
                string[] arrNames = strPath.Split('.');
                // A wrong first segment is only logged; the rest of that path is still attached
                // under the root.
                if (arrNames[0] != m_aRoot.nodeName)
                {
                    MyLog.LogError("错误的红点树路径 ", strPath);
                }
                if (arrNames.Length > 1)
                {
                    for (int i = 1; i < arrNames.Length; i++)
                    {
                        if (!temp.map_Childs.ContainsKey(arrNames[i]))
                        {
                            temp.map_Childs.Add(arrNames[i], new RedPointNode());
                        }
                        // Name and parent are set again even when the node already exists, but
                        // they get the same values.
                        temp.map_Childs[arrNames[i]].nodeName = arrNames[i];
                        temp.map_Childs[arrNames[i]].parent = temp;

                        temp = temp.map_Childs[arrNames[i]];
                    }
                }
            }
        }

        /// <summary>
        /// 通过字符串获取树节点
        /// </summary>
        /// <param name="strNode"></param>
        /// <returns></returns>
        private RedPointNode GetRedPointNodeByPath(string strNode)
        {
            // "Lobby" alone returns the root, because the loop does not run. For longer paths the
            // first segment is not checked, and the walk starts from segment 1: "Lobby.task.main"
            // goes root, then task, then main.
            string[] arrNames = strNode.Split('.');
            if (arrNames.Length == 1)
            {
                if (arrNames[0] != RedConstant.redLobby)
                {
                    MyLog.LogError("错误的红点树路径 ", arrNames[0]);
                    return null;
                }
            }
            RedPointNode temp = m_aRoot;
            for (int i = 1; i < arrNames.Length; i++)
            {
                if (!temp.map_Childs.ContainsKey(arrNames[i]))
                {
                    MyLog.LogError("错误的红点树路径 ", arrNames[i], strNode);
                    return null;
                }
                temp = temp.map_Childs[arrNames[i]];

                if (i == arrNames.Length - 1)
                {
                    //最后一个节点
                    return temp;
                }
            }
            return temp;
        }

        /// <summary>
        /// 移除树上某个节点的数字变化回调（注意销毁窗口时移除回调，避免引用野指针）
        /// </summary>
        /// <param name="strNode"></param>
        public void RemoveRedPointNodeCallBack(string strNode)
        {
            var aNode = GetRedPointNodeByPath(strNode);
            if (aNode != null)
            {
                // Clears the only callback a node holds, so after this no callback is invoked for
                // this node.
                aNode.numChangeFunc = null;
            }
        }

        /// <summary>
        /// 注册树上某个节点的数字变化回调
        /// </summary>
        /// <param name="strNode"></param>
        /// <param name="callBack"></param>
        public void SetRedPointNodeCallBack(string strNode, Action<RedPointNode> callBack, bool bUseOne = true)
        {
            var aNode = GetRedPointNodeByPath(strNode);
            if (aNode != null)
            {
                // One callback per node: registering replaces any earlier one. With bUseOne, the
                // callback runs at once so the UI can draw the current state.
                aNode.numChangeFunc = callBack;
                if (bUseOne)
                {
                    aNode.numChangeFunc?.Invoke(aNode);
                }
            }
        }

        /// <summary>
        /// 修改树上某个节点的红点数字
        /// </summary>
        /// <param name="strNode"></param>
        /// <param name="rpNum"></param>
        public void SetInvoke(string strNode, int rpNum)
        {
            var aNode = GetRedPointNodeByPath(strNode);
            if (aNode != null)
            {
                // An unknown path has already been logged by the lookup, and then nothing is set.
                aNode.SetRedPointNum(rpNum);
            }
        }
    }
}
