using System;
using System.Collections.Generic;

namespace HotFix
{
    /// <summary>
    /// One node of the red-dot tree. A node's count is shown through its callback; a parent's
    /// count is the sum of its children's.
    /// </summary>
    public class RedPointNode
    {
        public string nodeName;
        public RedPointNode parent;
        public Dictionary<string, RedPointNode> map_Childs = new Dictionary<string, RedPointNode>();
        public Action<RedPointNode> numChangeFunc;
        public int pointNum;

        public void SetRedPointNum(int rpNum)
        {
            pointNum = rpNum;
            numChangeFunc?.Invoke(this);
            if (parent != null)
            {
                int nSum = 0;
                foreach (var aChild in parent.map_Childs.Values)
                {
                    nSum += aChild.pointNum;
                }
                parent.SetRedPointNum(nSum);
            }
        }
    }
}
