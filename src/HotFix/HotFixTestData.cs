/*
 * Property-only data classes. TestJson maps string keys to boss cope scene lists, each holding
 * entries that pair a boss cope type with its cope scene SNs. SubTestJson describes an item row
 * whose nSN is a string, and HotFixCommoneItemData adds nothing to HotFixUIBase.
 */
using System;
using System.Collections.Generic;
using PGJson;
using UnityEngine;

namespace HotFix
{
    public class HotFixCommoneItemData : HotFixUIBase
    {




    }
    public class TestDesignDataBase
    {
        public int nSN { get; set; }

        public string strName { get; set; }
    }

    [Serializable]
    public class TestBossCopeData
    {
        public T_BossCopeSceneType m_eType { get; set; }
        public List<int> m_ltCopeSN { get; set; }
    }

    public class TestBossCopeSceneList : TestDesignDataBase
    {
        public List<TestBossCopeData> m_ltCope { get; set; }
    }


    public class TestJson
    {
        public Dictionary<string, TestBossCopeSceneList> jsondata { get; set; }
    }
    public class SubTestJson
    {
        public string nSN { get; set; }

        public string strName { get; set; }
        public string m_strItemName { get; set; }

        public T_Quality m_eQuality { get; set; }

        public T_ItemType m_eItemType { get; set; }

        public int m_nItemSN { get; set; }

        public string strDescribe { get; set; }
    }

}
