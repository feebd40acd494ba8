/*
 * Shows one talent slot of a skill in one of three states and responds to taps according to that
 * state. Each SetData overload records its state in eThreeSetDataType and shows or hides the gem,
 * name and lock images to match. The button handler then branches on that field. In the filled
 * state a tap loads this slot's ids, sprites and name into the detail panel created at init and
 * opens it; the other two states only show a fixed message box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix
{
    public class HotFixCurSkillTianFuItem : HotFixUICom
    {
        /// <summary>
        /// Detail panel created once per item in InitLoadSucceeObj and reused for every tap, so it
        /// exists only after the item's objects have loaded.
        /// </summary>
        public HotFixCommonTianFuXiangQingUILogic aHotFixCommonTianFuXiangQingUILogic;

        /// <summary>
        /// Id handed to the detail panel; only the five-argument SetData writes it, so after the
        /// other overloads it keeps its earlier value.
        /// </summary>
        public int nSN;

        public int nSkillSN;

        /// <summary>
        /// Records which SetData overload ran last; the click handler branches on it.
        /// </summary>
        public CurSkillTianFuItemThreeSetDataType eThreeSetDataType;

        #region 生成成员

        public Image m_aTianFuItem_Cao;

        public Image m_aTianFuItem_BaoShi;

        public Image m_aTianFuItem_Suo;

        public Text m_aTianFuItem_Name;

        public Button aTianFuItem_Button;
        #endregion

        public HotFixCurSkillTianFuItem(Transform aTrans) : base(aTrans)
        {

        }

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aTianFuItem_Cao = Find("TianFuItem_Cao").GetComponent<Image>();
            m_aTianFuItem_BaoShi = Find("TianFuItem_BaoShi").GetComponent<Image>();
            m_aTianFuItem_Name = Find("TianFuItem_Name").GetComponent<Text>();
            m_aTianFuItem_Suo = Find("TianFuItem_Suo").GetComponent<Image>();
            aTianFuItem_Button = Find("TianFuItem_Button").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aTianFuItem_Button, OnTianFuItem_ButtonClick);

            aHotFixCommonTianFuXiangQingUILogic = new HotFixCommonTianFuXiangQingUILogic();
            aHotFixCommonTianFuXiangQingUILogic.Init();
        }

        private void OnTianFuItem_ButtonClick()
        {
            // One comes from the five-argument overload, Two from the frame-only overload and
            // Three from the parameterless overload.
            switch (eThreeSetDataType)
            {
                case CurSkillTianFuItemThreeSetDataType.One:
                    {
                        // The ids are set before Open and the sprites and name after it, all read
                        // from what this slot currently shows, so the panel matches the slot as
                        // last set.
                        aHotFixCommonTianFuXiangQingUILogic.nSkillSN = nSkillSN;
                        aHotFixCommonTianFuXiangQingUILogic.nSN = nSN;
                        aHotFixCommonTianFuXiangQingUILogic.Open();
                        aHotFixCommonTianFuXiangQingUILogic.SetData(m_aTianFuItem_Cao.sprite, m_aTianFuItem_BaoShi.sprite, m_aTianFuItem_Name.text);
                    }
                    break;
                case CurSkillTianFuItemThreeSetDataType.Two:
                    {
                        // Empty and locked slots open no panel; they only show a one-button
                        // message box with fixed text and no callback.
                        Singleton<UIManager>.Instance.OpenMessageBoxOne("感觉这个地方得镶嵌点什么", null);
                    }
                    break;
                case CurSkillTianFuItemThreeSetDataType.Three:
                    {
                        Singleton<UIManager>.Instance.OpenMessageBoxOne("它究竟隐藏着怎样的秘密", null);
                    }
                    break;
                default: { } break;
            }
        }

        #region 数据设置

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(string sCaoPath, string sBaoShiPath, string sName, int nSN, int nSkillSN)
        {
            this.nSN = nSN;
            this.nSkillSN = nSkillSN;
            eThreeSetDataType = CurSkillTianFuItemThreeSetDataType.One;
            m_aTianFuItem_BaoShi.gameObject.SetActive(true);
            m_aTianFuItem_Name.gameObject.SetActive(true);
            // Hides the lock in case an earlier parameterless call showed it.
            m_aTianFuItem_Suo.gameObject.SetActive(false);
            m_aTianFuItem_Cao.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sCaoPath);
            m_aTianFuItem_BaoShi.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sBaoShiPath);
            m_aTianFuItem_Name.text = sName;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(string sCaoPath)
        {
            // An empty slot: the frame sprite changes, and no gem, name or lock shows.
            eThreeSetDataType = CurSkillTianFuItemThreeSetDataType.Two;
            m_aTianFuItem_Cao.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(sCaoPath);
            m_aTianFuItem_BaoShi.gameObject.SetActive(false);
            m_aTianFuItem_Name.gameObject.SetActive(false);
            m_aTianFuItem_Suo.gameObject.SetActive(false);
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData()
        {
            // The locked state hides the gem and name and shows the lock, but leaves the frame
            // sprite from any earlier call unchanged.
            eThreeSetDataType = CurSkillTianFuItemThreeSetDataType.Three;
            m_aTianFuItem_BaoShi.gameObject.SetActive(false);
            m_aTianFuItem_Name.gameObject.SetActive(false);
            m_aTianFuItem_Suo.gameObject.SetActive(true);
        }

        #endregion
    }
}
