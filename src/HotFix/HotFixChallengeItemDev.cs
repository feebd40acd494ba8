/*
 * One row of the challenge list. DevInit writes the positive effect, negative effect and finish
 * condition into one text, shows nW as the level, and marks finished challenges. A click on the
 * row's own Button raises OnClickBtnEvent with the row and the challenge ID, for the owning list
 * to handle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PGMsg;
namespace HotFix
{
    public class HotFixChallengeItemDev : HotFixUICom
    {
        public Action<HotFixChallengeItemDev, int> OnClickBtnEvent;

        private ChallengeData m_aChallengeData;
        public Text m_aDes;
        public Image m_aFlag;
        public Text m_aLv;

        public Button m_aButton;
        public HotFixChallengeItemDev(Transform sTrans) : base(sTrans)
        {

        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aButton = m_aObj.GetComponent<Button>();
            m_aDes = Find("Text").GetComponent<Text>();
            m_aFlag = Find("Image").GetComponent<Image>();
            m_aLv = Find("Text (1)").GetComponent<Text>();
            // Clearing the listeners first stops a repeated init from wiring OnClickBtn more than
            // once.
            m_aButton.onClick.RemoveAllListeners();
            m_aButton.onClick.AddListener(OnClickBtn);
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

        public void DevInit(ChallengeData aData)
        {

            m_aChallengeData = aData;
            // The parts are joined with no separator: no effects and no condition give
            // "正向：无负向：无达成条件：无".
            string strTemp = "";
            if (aData.m_aPlus != null)
            {
                strTemp += "正向：" + aData.m_aPlus.strShowName;
            }
            else
            {
                strTemp += "正向：无";
            }
            if (aData.m_aSub != null)
            {
                strTemp += "负向：" + aData.m_aSub.strShowName;
            }
            else
            {
                strTemp += "负向：无";
            }


            if (aData.m_aFinishCondition != null)
            {
                strTemp += "达成条件：" + aData.m_aFinishCondition.strShowName;
            }
            else
            {
                strTemp += "达成条件：无";
            }
            m_aDes.text = strTemp;
            m_aLv.text = aData.nW.ToString();
            m_aFlag.gameObject.SetActive(aData.m_bFinish);

        }

        public void OnClickBtn()
        {
            // Nothing happens if no handler is set. DevInit must have run first so that
            // m_aChallengeData is set.
            OnClickBtnEvent?.Invoke(this, m_aChallengeData.nID);
        }
    }
}
