/*
 * A titled row that loads one HotFixShuItem text cell per string under ShuContent.
 * HotFixCustomsClearanceReward creates it for module names and destroys the cells through
 * m_ltHotFixShuItem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
	public class HotFixShu : HotFixUICom
	{
        public List<HotFixShuItem> m_ltHotFixShuItem = new List<HotFixShuItem>();
        public Text m_aShu_Text;
        public GameObject m_aShuContent;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aShu_Text = Find("Shu_Text").GetComponent<Text>();
            m_aShuContent = Find("ShuContent").gameObject;
        }

        /// <summary>
        /// Adds to the cells already present without clearing them. An empty list leaves only the
        /// title.
        /// </summary>
        public void SetData(string sName, List<string> ltS)
        {
            m_aShu_Text.text = sName;

            for (int i = 0; i < ltS.Count; i++)
            {
                var aHotFixShuItem = new HotFixShuItem(Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_chuangguan/ShuItem.prefab", m_aShuContent.transform).transform);

                aHotFixShuItem.SetData(ltS[i]);
                m_ltHotFixShuItem.Add(aHotFixShuItem);

            }
        }

        public HotFixShu(Transform aTrans) : base(aTrans)
        {
        }
    }
}
