/*
 * A titled row holding one HotFixHengItem icon per SN. SetData checks each SN against the item,
 * skill, buff and enemy tables in that order. It loads an item prefab under HengContent for the
 * first table that has the SN. HotFixCustomsClearanceReward owns these rows and destroys their
 * items through m_ltHotFixHengItem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
	public class HotFixHeng : HotFixUICom
	{
        /// <summary>
        /// Filled only by SetData, which never clears it, so a second call adds to the items
        /// already shown.
        /// </summary>
        public List<HotFixHengItem> m_ltHotFixHengItem = new List<HotFixHengItem>();
        public Text m_aHeng_Text;
        public GameObject m_aHengContent;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aHeng_Text = Find("Heng_Text").GetComponent<Text>();
            m_aHengContent = Find("HengContent").gameObject;
        }

        /// <summary>
        /// ltNum is optional and is indexed by the same i as ltSN, so when given it must be at
        /// least as long. SNs found in no table are skipped without breaking that pairing. Items
        /// and skills show ltNum[i], or 1 without ltNum; buffs and enemies always show 1.
        /// </summary>
        public void SetData(string sName,List<int> ltSN, List<int> ltNum = null)
        {
            m_aHeng_Text.text = sName;

            for (int i = 0; i < ltSN.Count; i++)
            {
                // An SN that is both an item and a skill shows as the item, since the later tables
                // are tried only when this lookup returns null.
                ItemData aItemData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<ItemData>(T_DesignData.E_ItemConfig, ltSN[i]);

                if (aItemData != null)
                {
                    var aHotFixHengItem = new HotFixHengItem(Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/HengItem.prefab", m_aHengContent.transform).transform);


                    aHotFixHengItem.SetData(aItemData.IconPath, ltNum != null ? ltNum[i] : 1);

                    m_ltHotFixHengItem.Add(aHotFixHengItem);
                }
                else
                {
                    SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.E_SkillConfig, ltSN[i]);
                    // The two skill branches differ only in the number shown.
                    if (aSkillData != null && ltNum != null)
                    {
                        var aHotFixHengItem = new HotFixHengItem(Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/HengItem.prefab", m_aHengContent.transform).transform);

                        aHotFixHengItem.SetData(aSkillData.SkillIconPath,ltNum[i]);
                        m_ltHotFixHengItem.Add(aHotFixHengItem);
                    }
                    else if (aSkillData != null)
                    {
                        var aHotFixHengItem = new HotFixHengItem(Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/HengItem.prefab", m_aHengContent.transform).transform);

                        aHotFixHengItem.SetData(aSkillData.SkillIconPath,1);
                        m_ltHotFixHengItem.Add(aHotFixHengItem);
                    }
                    else
                    {
                        BuffDataBase aBuffData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<BuffDataBase>(T_DesignData.E_Buff, ltSN[i]);
                        if (aBuffData != null)
                        {
                            var aHotFixHengItem = new HotFixHengItem(Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/HengItem.prefab", m_aHengContent.transform).transform);

                            // The buff record is cast to BuffDataRealBase to reach its icon path.
                            aHotFixHengItem.SetData(((BuffDataRealBase)aBuffData).IconPath,1);
                            m_ltHotFixHengItem.Add(aHotFixHengItem);
                        }
                        else
                        {
                            DesignEnemyPawnData designEnemyPawnData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignEnemyPawnData>(T_DesignData.E_DesignEnemyPawnData, ltSN[i]);
                            if (designEnemyPawnData != null)
                            {
                                var aHotFixHengItem = new HotFixHengItem(Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/HengItem.prefab", m_aHengContent.transform).transform);

                                // Enemy entries get an empty icon path.
                                aHotFixHengItem.SetData("",1);
                                m_ltHotFixHengItem.Add(aHotFixHengItem);
                            }
                        }
                    }
                }
            }
        }

        public HotFixHeng(Transform aTrans) : base(aTrans)
        {
        }
    }
}
