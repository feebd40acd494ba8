/*
 * Builds one skill's talent panel: the skill icon plus a row of talent items under TalentGroup_,
 * one item per distinct SN, with repeats shown as a count. SetData takes its entries from a
 * skill's runtime talents and the talent design table; SetData_2 takes them from the player's
 * special buffs. Both treat m_ltHotFixTianFuTalentItem as the record of items already created and
 * match entries by SN, so items and counts carry over between calls on the same object. SetData_2
 * also raises NewLineEvent once the row holds more than eight items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix
{
    public class HotFixTianFuItem : HotFixUICom
    {
        /// <summary>
        /// Raised by SetData_2 for each new item added when the list then holds more than eight,
        /// which means the ninth item and every later one.
        /// </summary>
        public Action NewLineEvent;

        public Image m_aIcon_RealIcon;

        /// <summary>
        /// Parent transform for the spawned talent items.
        /// </summary>
        public GameObject m_aTalentGroup_;

        public GameObject m_aSkill_Icon;
        public HotFixTianFuItem(Transform aTrans) : base(aTrans)
        {
        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aIcon_RealIcon = Find("Icon_RealIcon").GetComponent<Image>();
            m_aTalentGroup_ = Find("TalentGroup_").gameObject;
            m_aSkill_Icon = Find("Skill_Icon").gameObject;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(string iconPath, BaseSkill baseSkill)
        {
            m_aIcon_RealIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(iconPath);

            //生成Talent_Item
            List<RunTime_Talent> m_ltRunTime_Talent = baseSkill.m_ltRunTime_Talent;
            // For each talent, look for an existing item with the same SN; a match raises its
            // count, and no match spawns a new item.
            for (int i = 0; i < m_ltRunTime_Talent.Count; i++)
            {
                //看新的是否会和老的冲突
                var isNew = true;//不冲突就是新的
                for (int j = 0; j < m_ltHotFixTianFuTalentItem.Count; j++)
                {
                    // Three talents with the same SN give one item: it is created with num 1 and
                    // shows the plain name, then changes to "Name×2", then to "Name×3".
                    if (m_ltHotFixTianFuTalentItem[j].m_nSN == m_ltRunTime_Talent[i].nTalent)
                    {
                        //是老的
                        m_ltHotFixTianFuTalentItem[j].num += 1;
                        string strName = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.TalentData, m_ltRunTime_Talent[i].nTalent).strShowName;
                        m_ltHotFixTianFuTalentItem[j].m_aTalent_Name.text = strName + "×" + m_ltHotFixTianFuTalentItem[j].num;
                        isNew = false;
                        break;
                    }
                }

                //是新的
                if (isNew)
                {
                    HotFixTianFuTalentItem aHotFixTianFuTalentItem = new HotFixTianFuTalentItem(Singleton<ResouceLoadManager>.Instance
                        .LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/TianFu_Talent_Item.prefab", m_aTalentGroup_.transform).transform);
                    DesignTalentData aDesignTalentData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.TalentData, m_ltRunTime_Talent[i].nTalent);

                    // Frame sprite: White and Green append "1", Blue and Purple append "2", and
                    // any other quality uses the base name with no suffix.
                    string caoPath = "Assets/Art/pgbundle/Altas/package_altascommone1new/Commone1.spriteatlas:tian_fu_cao";
                    string iconPath_2 = "Assets/Art/pgbundle/Altas/package_altascommone1new/Commone1.spriteatlas:tian_fu";
                    switch (aDesignTalentData.eQuality)
                    {
                        case T_Quality.White:
                        case T_Quality.Green:
                            caoPath += "1";
                            break;
                        case T_Quality.Blue:
                        case T_Quality.Purple:
                            caoPath += "2";
                            break;
                        default:
                            break;
                    }
                    // The icon suffix is the quality's integer value plus one, so a quality whose
                    // value is 2 gives suffix "3".
                    iconPath_2 += ((int)aDesignTalentData.eQuality + 1).ToString();
                    // Added to the list before its SetData, so later talents in the same loop with
                    // this SN find it; its num starts at 1.
                    m_ltHotFixTianFuTalentItem.Add(aHotFixTianFuTalentItem);
                    aHotFixTianFuTalentItem.SetData(caoPath, iconPath_2, aDesignTalentData.strShowName, m_ltRunTime_Talent[i].nTalent);
                }
            }
        }

        /// <summary>
        /// Shared by both SetData methods and never cleared here.
        /// </summary>
        public List<HotFixTianFuTalentItem> m_ltHotFixTianFuTalentItem = new List<HotFixTianFuTalentItem>();

        #region 新装备身上界面用

        public void SetData_2()
        {
            // Uses the same merge as SetData, but keys on the buff SN and takes names from the
            // buff data instead of the design table.
            List<SpecialBuffData> m_ltSpecialBuffData = Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltAllSpecialBuffData;
            for (int i = 0; i < m_ltSpecialBuffData.Count; i++)
            {
                //看新的是否会和老的冲突
                var isNew = true;//不冲突就是新的
                for (int j = 0; j < m_ltHotFixTianFuTalentItem.Count; j++)
                {
                    if (m_ltHotFixTianFuTalentItem[j].m_nSN == m_ltSpecialBuffData[i].m_nSN)
                    {
                        //是老的
                        m_ltHotFixTianFuTalentItem[j].num += 1;
                        string strName = m_ltSpecialBuffData[i].m_strBuffName;
                        m_ltHotFixTianFuTalentItem[j].m_aTalent_Name.text = strName + "×" + m_ltHotFixTianFuTalentItem[j].num;
                        isNew = false;
                        break;
                    }
                }

                //是新的
                if (isNew)
                {
                    HotFixTianFuTalentItem aHotFixTianFuTalentItem = new HotFixTianFuTalentItem(Singleton<ResouceLoadManager>.Instance
                        .LoadObj("Assets/Art/pgbundle/UI/package_hotfix_mainmenu/TianFu_Talent_Item.prefab", m_aTalentGroup_.transform).transform);

                    string caoPath = "Assets/Art/pgbundle/Altas/package_altascommone1new/Commone1.spriteatlas:tian_fu_cao";
                    string iconPath_2 = "Assets/Art/pgbundle/Altas/package_altascommone1new/Commone1.spriteatlas:tian_fu";
                    switch (m_ltSpecialBuffData[i].m_eQuality)
                    {
                        case T_Quality.White:
                        case T_Quality.Green:
                            caoPath += "1";
                            break;
                        case T_Quality.Blue:
                        case T_Quality.Purple:
                            caoPath += "2";
                            break;
                        default:
                            break;
                    }
                    iconPath_2 += ((int)m_ltSpecialBuffData[i].m_eQuality + 1).ToString();
                    m_ltHotFixTianFuTalentItem.Add(aHotFixTianFuTalentItem);

                    // The check runs after adding: the ninth new item makes the count 9 and raises
                    // the event before its own SetData.
                    if (m_ltHotFixTianFuTalentItem.Count > 8)
                    {
                        NewLineEvent?.Invoke();
                    }

                    aHotFixTianFuTalentItem.SetData(caoPath, iconPath_2, m_ltSpecialBuffData[i].m_strBuffName, m_ltSpecialBuffData[i].m_nSN);
                }
            }
        }

        #endregion
    }
}
