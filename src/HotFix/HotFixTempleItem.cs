/*
 * A scroll-list row for one shrine: it shows the icon, name, description and level, and lets the
 * player spend divine coins to upgrade it. SetData looks up the design row and the save record by
 * serial number and caches both in aDesign and aSave. It then switches between an unlocked layout
 * (upgrade button, price, level or MAX) and a locked layout (unlock condition text). The click
 * handler reads those cached fields, so SetData must have run before the button can be pressed.
 * After a successful upgrade the handler calls SetData again to redraw the row.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixTempleItem : HotFixUICom
    {
        /// <summary>
        /// Serial number of the shrine this row shows; SetData sets it and the upgrade passes it to
        /// AddShenTingLvBySN.
        /// </summary>
        public int nSN = 0;

        public DesignTempleData aDesign = null;
        public TempleSaveData aSave = null;

        private Image aItem_ImageIcon;
        private Text aItem_TextLv;
        private Text aItem_TextName;
        private Text aItem_TextAttribute;
        private Text aItem_TextLock;
        private Text aText_ShengjiNeedNum;
        private Button aItem_ButtonShengJi;
        /// <summary>
        /// Child objects are found by name, so these names must match the row prefab; the upgrade
        /// listener is wired here once per row object.
        /// </summary>
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            aItem_ImageIcon = Find("Item_ImageIcon").GetComponent<Image>();
            aItem_TextLv = Find("Item_TextLv").GetComponent<Text>();
            aItem_TextName = Find("Item_TextName").GetComponent<Text>();
            aItem_TextAttribute = Find("Item_TextAttribute").GetComponent<Text>();
            aItem_TextLock = Find("Item_TextLock").GetComponent<Text>();
            aText_ShengjiNeedNum = Find("Text_ShengjiNeedNum").GetComponent<Text>();
            aItem_ButtonShengJi = Find("Item_ButtonShengJi").GetComponent<Button>();
            HotFixTools.ButtonAddListener(aItem_ButtonShengJi, OnItem_ButtonShengJiClick);
        }
        void OnItem_ButtonShengJiClick()
        {
            // The price is the one shown, entry nLv - 1 of ltDivineCoinNum; a full-level shrine
            // takes no more. A balance exactly equal to the price is enough to upgrade.
            if (aSave.bFullLv)
                return;
            if (aDesign.ltDivineCoinNum[aSave.nLv - 1] <= Singleton<GameData>.Instance.m_aSaveData.nShenBiNum)
            {
                // Coins are taken before the level is raised, and both use the price read at the
                // old level.
                Singleton<GameData>.Instance.SubShenBiNum(aDesign.ltDivineCoinNum[aSave.nLv - 1]);
                Singleton<GameData>.Instance.AddShenTingLvBySN(nSN);
                // Reloads design and save data so that the level and the next price now shown
                // belong to the new level.
                SetData(nSN);

                Singleton<UIManager>.Instance.OpenMessageBoxOne("给爷多上贡，少不了你的好处");
            }
            else
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne("你有这心本神已经很满足了");
            }
        }
        // 通用这个UI子组件
        public void SetData(int sn)
        {
            nSN = sn;
            // This local shadows the field; the field is assigned on the next line, so the click
            // handler sees the same row.
            DesignTempleData aDesign = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignTempleData>(T_DesignData.E_DesignTempleData, sn);
            this.aDesign = aDesign;
            TempleSaveData aSave = Singleton<GameData>.Instance.GetTempleSaveDataBySN(sn);
            this.aSave = aSave;

            aItem_ImageIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aDesign.strIconPath);
            aItem_TextName.text = aDesign.strName;
            aItem_TextAttribute.text = aDesign.strDescribe;
            if (aSave.bUnLock)
            {
                aItem_ButtonShengJi.gameObject.SetActive(true);
                aItem_TextLock.gameObject.SetActive(false);

                // The level is 1-based: at nLv 3 the price shown is entry 2. This runs at full
                // level too, so ltDivineCoinNum needs an entry for the top level.
                aText_ShengjiNeedNum.text = aDesign.ltDivineCoinNum[aSave.nLv - 1].ToString();
                if(aSave.bFullLv)
                    aItem_TextLv.text = "MAX";
                else
                    aItem_TextLv.text = aSave.nLv.ToString();
            }
            else
            {
                aItem_ButtonShengJi.gameObject.SetActive(false);
                aItem_TextLock.gameObject.SetActive(true);
                aItem_TextLock.text = aDesign.strCondition;
                aItem_TextLv.text = "未解锁";
            }
        }

        /// <summary>
        /// The scroll list passes the bound TempleData object; only its serial number is used, and
        /// SetData reloads everything else.
        /// </summary>
        public void ScrollCellContent(object arg2)
        {
            aTempleData = arg2 as TempleData;
            SetData(aTempleData.nSN);
        }
        private TempleData aTempleData = null;
        public HotFixTempleItem(Transform aTrans) : base(aTrans)
        { }

    }

}
