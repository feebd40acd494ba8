/*
 * Shows one skill talent drawn from a chest. InitLoadSucceeObj binds the three labels and the
 * replacement marker image by child name, and SetData fills them from the skill and talent design
 * tables. The caller reads SetData's return value to learn whether this entry filled or replaced a
 * talent slot.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotFix
{
    public class HotFixBaoxiangTalentCom : HotFixUICom
    {
        /// <summary>
        /// 技能名字
        /// </summary>
        public Text m_aSkillName;
        /// <summary>
        /// 天赋名字
        /// </summary>
        public Text m_aTalentName;
        /// <summary>
        /// 天赋对应等级
        /// </summary>
        public Text m_aStep;
        /// <summary>
        /// 是否需要置换
        /// </summary>
        public Image m_aUp;
   
        /// <summary>
        /// These keep the last SetData arguments, and only SetData writes them.
        /// </summary>
        private int m_nSkillSN;
        private int m_nTalentSN;
        private int m_nStep;

        public HotFixBaoxiangTalentCom(Transform sTrans) : base(sTrans)
        {

        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aSkillName = Find("Text").GetComponent<Text>();
            m_aTalentName = Find("Text (1)").GetComponent<Text>();
            m_aStep = Find("Text (2)").GetComponent<Text>();
            m_aUp = Find("Image").GetComponent<Image>();
        }
        protected override void Init()
        {
            base.Init();
        }
        public override void Close()
        {
            base.Close();
        }
        public override void Release()
        {
            base.Release();
        }


        /// <summary>
        /// 设置数据
        /// </summary>
        public bool SetData(int nSkillSN, int nTalentSN, int nStep, bool bUp)
        {
            m_nSkillSN = nSkillSN;
            m_nTalentSN = nTalentSN;
            m_nStep = nStep;
            SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSkillSN);
            DesignTalentData aTalentData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTalentData>(T_DesignData.E_Data_TalentData, nTalentSN);
            m_aSkillName.text = aSkillData.m_strSkillName;
            m_aTalentName.text = aTalentData.strShowName;
            // This is the raw step number drawn by the chest, so a step of 3 shows as "3".
            m_aStep.text = nStep.ToString();
            // The marker shows only for entries flagged bUp. bUp is returned unchanged so DevInit
            // can OR it across all rows.
            m_aUp.gameObject.SetActive(bUp);
            return bUp;
        }
    }
}
