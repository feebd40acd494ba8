/*
 * Runs the reward window. nRewardSN must be set before opening, because OnUIOpen rolls rewards
 * from it. Each open destroys the previous rows and creates one row per rolled entry. Each entry
 * is granted to the player at display time, as skill cards or as items, so every open grants a
 * fresh roll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace HotFix
{
    public class HotFixRewardUILogic : HotFixUIBase
    {
        //管理一个列表
        public List<HotFixRewardItem> m_ltRewardItem = new List<HotFixRewardItem>();
        //内容
        public GameObject aContent;
        //现在给的奖励
        public int nRewardSN;
        public Button m_aReward_ButtonBack;
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aContent = Find("Reward_List").gameObject;
            m_aReward_ButtonBack = Find("Reward_ButtonBack").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aReward_ButtonBack, OnReward_ButtonBackClick);
        }
        private void OnReward_ButtonBackClick()
        {
            Close();
        }
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }
        //表现加奖励的数量
        private void DevInit()
        {
            // Maps reward SN to count, produced by MyTools.GetRandomRewareData for nRewardSN.
            Dictionary<int, int> dic = MyTools.GetRandomRewareData(nRewardSN);

            //清除之前的
            for (int i = 0; i < m_ltRewardItem.Count; i++)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_ltRewardItem[i].m_aObj);
            }
            //清空列表
            m_ltRewardItem.Clear();

            foreach (KeyValuePair<int, int> item in dic)
            {
                // The row is created before the entry is identified. An SN that matches neither a
                // player skill nor an item keeps the prefab's default icon and text.
                HotFixRewardItem aHotFixRewardItem = new HotFixRewardItem(Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_rewardui/Reward_Item_1.prefab", aContent.transform).transform);
                m_ltRewardItem.Add(aHotFixRewardItem);
                foreach (SkillData aSkillData in Singleton<GameRunTimeData>.Instance.PlayerSkill)
                {
                    if (item.Key == aSkillData.m_nSN)
                    {
                        // A matching skill SN adds that many skill cards, and the caption reads as
                        // name×count, e.g. "×3".
                        Singleton<GameData>.Instance.AddSkillCardNum(item.Key,item.Value );
                        aHotFixRewardItem.SetData(aSkillData.SkillIconPath,aSkillData.m_strSkillName+"×"+item.Value.ToString());
                        break;
                    }
                }
                foreach (ItemData aItemData in Singleton<GameRunTimeData>.Instance.m_ltItemData)
                {
                    if (item.Key == aItemData.m_nSN) {
                        // Matching item SNs are added to the inventory the same way and captioned
                        // name×count.
                        Singleton<GameData>.Instance.AddItem(item.Key, item.Value);
                        aHotFixRewardItem.SetData(aItemData.IconPath, aItemData.m_strItemName + "×" + item.Value.ToString());
                        break;
                    }
                }
            }
        }
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixreward");
        }
    }
}
