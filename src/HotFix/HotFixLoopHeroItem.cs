/*
 * Renders one hero cell in a scrolling hero list and reports clicks to whoever assigns its event
 * fields. The owning list calls ScrollCellContent with a HeroCardData, which records the empty
 * flag and list index before SetData runs. SetData resets every visible part, then shows the slot
 * as empty, as an unowned silhouette, or as an owned hero with level and upgrade progress. The
 * upgrade pass also stores the material SN, the required amounts and two readiness flags.
 * OnGroupBtn_ShengJiClick later hands these values to its listener unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace HotFix
{
    public class HotFixLoopHeroItem:HotFixUICom
    {
        /// <summary>
        /// Runs after the base class has loaded the cell's objects. It binds each child by name and
        /// wires the icon, ShangZhen and ShengJi buttons to their handlers.
        /// </summary>
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aKuang =Find("Hero_Kuang").gameObject;
            m_aHero_Icon = Find("Hero_Icon").GetComponent<Image>();
            m_aHero_Icon_Button = Find("Hero_Icon").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aHero_Icon_Button,OnHero_IconClick);
            m_aHero_Lv = Find("Hero_Lv").GetComponent<Text>();
            m_aHero_Slider = Find("Hero_Slider").GetComponent<Slider>();
            m_aHero_Slider_Num = Find("Hero_Slider_Num").GetComponent<Text>();
            m_aHero_CanUpIcon = Find("Hero_CanUpIcon").gameObject;
            m_aHero_GroupBtn = Find("Hero_GroupBtn").gameObject;
            m_aGroupBtn_ShangZhen = Find("GroupBtn_ShangZhen").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aGroupBtn_ShangZhen,OnGroupBtn_ShangZhenClick);
            m_aShengJi_LvUpNeedGoldNum = Find("ShengJi_LvUpNeedGoldNum").GetComponent<Text>();
            m_aGroupBtn_ShengJi = Find("GroupBtn_ShengJi").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aGroupBtn_ShengJi,OnGroupBtn_ShengJiClick);
        }
        private void OnGroupBtn_ShengJiClick()
        {
            // Passes the material SN, both readiness flags and both amounts exactly as the last
            // SetData left them, so the listener does not have to re-read the design tables.
            OnGroupBtn_ShengJiClickEvent?.Invoke(needItemsn,bNeedItem,bNeedGold, fNeedItem, fNeedGole);
        }
        private void OnGroupBtn_ShangZhenClick()
        {
            OnGroupBtn_ShangZhenClickEvent?.Invoke(m_nSN);
        }
        public void OnHero_IconClick()
        {
            // Sends the cell itself along with the SN, so the listener can act on this particular
            // cell.
            OnHero_IconClickEvent?.Invoke(m_nSN, this);
        }
        public void SetData(int nSN)
         {
            // Every part is reset first because scrolling reuses cells. Without this, a cell that
            // last showed an empty slot or an unowned hero would keep those parts hidden when it
            // shows another hero.
            m_aHero_GroupBtn.SetActive(false);
            m_aKuang.SetActive(true);
            m_aHero_Icon.gameObject.SetActive(true);
            m_aHero_Lv.gameObject.SetActive(true);
            m_aHero_Slider.gameObject.SetActive(true);
            m_aHero_Slider_Num.gameObject.SetActive(true);
            m_aHero_CanUpIcon.SetActive(false);
            bNeedItem = false;
            bNeedGold = false;
            // bEmpty is set by ScrollCellContent. An empty slot returns before m_nSN is assigned,
            // so m_nSN keeps the value from the cell's previous hero.
            if (bEmpty)
            {
                m_aKuang.SetActive(false);
                m_aHero_Icon.gameObject.SetActive(false);
                m_aHero_Lv.gameObject.SetActive(false);
                m_aHero_Slider.gameObject.SetActive(false);
                m_aHero_Slider_Num.gameObject.SetActive(false);
                return;
            }
            m_nSN = nSN;
            bool bHave=Singleton<GameData>.Instance.HaveHero(nSN);
            DesignPlayerPawnData aDesignPlayerPawnData= Singleton<GameRunTimeData>.Instance.m_aAllHeroData[nSN];
            m_aHero_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aDesignPlayerPawnData.m_aStrIcon);
            // Tint is reset to white because a reused cell may still be black from an unowned
            // hero.
            m_aHero_Icon.color = Color.white;
            // Unowned heroes are drawn as a black silhouette with no level and no progress.
            if (!bHave)
             {
                m_aHero_Icon.color = Color.black;
                m_aHero_Lv.gameObject.SetActive(false);
                m_aHero_Slider.gameObject.SetActive(false);
                m_aHero_Slider_Num.gameObject.SetActive(false);
                return;
             }
           m_aHero_Lv.gameObject.SetActive(true);
            m_aHero_Icon.gameObject.SetActive(true);
            HeroSaveData aHeroSaveData=Singleton<GameData>.Instance.GetHeroBySN(nSN);
            if (aHeroSaveData != null)
            {
                m_aHero_Lv.text = aHeroSaveData.nLv.ToString();
            }
            // Heroes without an upgrade table stop here, with no progress shown.
            if (aDesignPlayerPawnData.ltUpItem == null)
            {
                m_aHero_Slider.gameObject.SetActive(false);
                m_aHero_Slider_Num.gameObject.SetActive(false);
                return;
            }
            // The upgrade row is picked by current level, so a level 1 hero reads ltUpItem[0].
            // Within that row, the code uses entry 1 as the material (key is the item SN, value is
            // the count) and entry 0's value as the gold cost.
            List<KeyValue> aLtNeedItem = aDesignPlayerPawnData.ltUpItem[aHeroSaveData.nLv - 1].ltNeedItem;
            int sn= aLtNeedItem[1].m_nKey;
            needItemsn = sn;
            ItemSaveData aDataSave= Singleton<GameData>.Instance.GetItemSaveData(sn);
            int aCurNum = 0;
            if (aDataSave != null)
            {  aCurNum = aDataSave.nNum; }
            // fNeedItem is a float, so aCurNum / fNeedItem is float division. For example, 3 owned
            // of 5 needed shows "3/5" and sets the slider to 0.6.
            float fNeedItem = aLtNeedItem[1].m_nValue;
            m_aHero_Slider_Num.text = aCurNum.ToString() + "/" + fNeedItem.ToString();
            this.fNeedItem = fNeedItem;
            m_aHero_Slider.value = aCurNum / fNeedItem;
            double aGolds = Singleton<GameData>.Instance.GoldNum;
            float fNeedGole = aLtNeedItem[0].m_nValue;
            this.fNeedGole = fNeedGole;
            m_aShengJi_LvUpNeedGoldNum.text = fNeedGole.ToString();
            // The upgrade marker needs both conditions at once. With 5/5 material but 900 gold
            // against a cost of 1000, no marker is shown, yet bNeedItem still becomes true below.
            if (aCurNum / fNeedItem >= 1.0f && aGolds >= fNeedGole)
            {
                m_aHero_CanUpIcon.SetActive(true);
            }
            // Despite their names, both flags are true when the requirement is already met, not
            // when more is needed.
            if (aCurNum / fNeedItem >= 1.0f)
            {
                bNeedItem = true;
            }
            if (aGolds >= fNeedGole)
            { 
                bNeedGold = true;
            }
        }
        public Image m_aHero_Icon;
        public Button m_aHero_Icon_Button;
        public Text m_aHero_Lv;
        public Slider m_aHero_Slider;
        public Text m_aHero_Slider_Num;
        public GameObject m_aHero_CanUpIcon;
        public GameObject m_aHero_GroupBtn;
        public Button m_aGroupBtn_ShangZhen;
        public Text m_aShengJi_LvUpNeedGoldNum;
        public Button m_aGroupBtn_ShengJi;
        public GameObject m_aKuang;
        /// <summary>
        /// These callbacks are left null by this class. The owner assigns them, and each handler
        /// skips the call when none is set.
        /// </summary>
        public Action<int, HotFixLoopHeroItem> OnHero_IconClickEvent;
        public Action<int> OnGroupBtn_ShangZhenClickEvent;
        public Action<int,bool,bool, float, float> OnGroupBtn_ShengJiClickEvent;
        public HotFixLoopHeroItem(Transform aTrans) : base(aTrans)
        {

        }
        public int m_nSN;
        public int idx;
        public int needItemsn;
        public bool bNeedItem;
        public bool bNeedGold;
        public float fNeedItem;
        public float fNeedGole;
        public bool bEmpty;
        public HeroCardData m_aHeroCardData;
        /// <summary>
        /// Entry point from the scrolling list. It stores bEmpty and idx before calling SetData,
        /// because SetData reads bEmpty. The object must be a HeroCardData.
        /// </summary>
        public void ScrollCellContent(object a, int idx)
        {
            m_aHeroCardData = a as HeroCardData;
            bEmpty = m_aHeroCardData.bEmpty;
            this.idx = idx;
            SetData(m_aHeroCardData.nSN);
        }
    }
}
