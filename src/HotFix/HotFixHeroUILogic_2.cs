/*
 * Drives a hero management screen: a looping scroll list of hero cards, with a right-hand panel
 * showing the chosen hero's name, icon, upgrade cost, eight attributes, unlocked talents,
 * next-level bonus and story. Opening the screen (OnUIOpen → DevInit) builds a sorted card list
 * from all design heroes and fills the right panel from the first entry. Clicking an unlocked card
 * stores it as m_aCurSelectHeroItem and m_nCurSN and refreshes the panel. SetHeroUp caches the
 * upgrade cost and affordability flags, which the upgrade button later passes to
 * OnGroupBtn_ShengJiClickEvent. A successful upgrade rebuilds the list and resets the panel to the
 * first hero.
 */
using HotFixPB;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixHeroUILogic_2 : HotFixUIBase
    {
        /// <summary>
        /// Cards backing the loop scroll, rebuilt from design data by InitCurShowHeroCardData;
        /// index 0 is the hero the right panel falls back to.
        /// </summary>
        private List<HeroCardData> m_ltCurShowHeroCardData = new List<HeroCardData>();

        /// <summary>
        /// Hero last passed to SetHeroUp; the right-hand deploy button sends its m_nSN.
        /// </summary>
        private DesignPlayerPawnData aHeroData;
        /// <summary>
        /// Upgrade affordability flags and costs cached by SetHeroUp for the hero on the right
        /// panel. They only change when SetHeroUp runs again.
        /// </summary>
        private bool bItem;
        private bool bGold;
        private float fNeedItem;
        private float fNeedGold;
        private int nNeedItemSN;
        public HotFixHeroStoryUI m_aHotFixHeroStoryUI;
        /// <summary>
        /// Attribute and talent rows spawned under the right panel; each refresh destroys and
        /// clears them before spawning new ones, so rows never pile up.
        /// </summary>
        public List<GameObject> ltHeroAttItem = new List<GameObject>();
        public List<GameObject> ltHeroTalent = new List<GameObject>();
        public Action OnHotFixHeroUICloseEvent;
        private Button m_aTop_Back;
        private Text m_aJinBi_Num;
        public LoopScrollRect m_aLoopScrollHeroCard;
        private Text m_aRight_Hero_Name;
        private Button m_aRight_Hero_Details;
        public GameObject m_aAttribute_Details;
        public GameObject m_aTalent_Group;
        public Text m_aNextLevel_Name;
        public Text m_aNextLevel_Value;
        /// <summary>
        /// SN of the hero being shown. It is set on card click and after DevInit or an upgrade, and
        /// becomes the target of the next level-up.
        /// </summary>
        public int m_nCurSN;
        private HotFixLoopHeroItem m_aCurSelectHeroItem;
        /// <summary>
        /// Card wrappers keyed by their GameObject name, filled as the loop scroll creates cells
        /// and trimmed as it deletes them; a repeated name replaces the older wrapper.
        /// </summary>
        private Dictionary<string, HotFixLoopHeroItem> mapLoopItem = new Dictionary<string, HotFixLoopHeroItem>();
        private Toggle m_aToggle_ShuXing;
        private GameObject m_aRight_Attribute;
        private Toggle m_aToggle_TianFu;
        private GameObject m_aRight_Hero_Talent;
        private Toggle m_aToggle_Story;
        private GameObject m_aRight_Story;
        private Image m_aHero_Icon;
        private Text m_aCurHero_CardNumber;
        private Slider m_aCurHero_NumSlider;
        private Text m_aCurSkill_ShengJiNeedGold;
        private Button m_aCurHero_ButtonShengJi;
        private Button m_aCurHero_ButtonShangZhen;
        public Text m_aStory_Text;

        /// <summary>
        /// Finds each widget by name once after the prefab loads and wires its handlers. Find must
        /// resolve every listed name for the later refresh methods to work.
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aHotFixHeroStoryUI = new HotFixHeroStoryUI();
            m_aHotFixHeroStoryUI.Init();
            m_aTop_Back = Find("Top_Back").GetComponent<Button>();
            m_aTop_Back.onClick.AddListener(OnTop_BackClick);
            m_aJinBi_Num = Find("JinBi_Num").GetComponent<Text>();
            m_aLoopScrollHeroCard = Find("LoopScroll").GetComponent<LoopScrollRect>();
            // Clears any onValueChanged listeners on the scroll; only the drag-start callback is
            // attached here.
            m_aLoopScrollHeroCard.onValueChanged.RemoveAllListeners();
            // Starting a drag hides the open card's action buttons so they don't scroll away with
            // the card.
            m_aLoopScrollHeroCard.OnBeginDragEvent = OnBeginDragEvent;
            m_aRight_Hero_Name = Find("Right_Hero_Name").GetComponent<Text>();
            m_aRight_Hero_Details = Find("Right_Hero_Details").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aRight_Hero_Details, OnRight_Hero_DetailsClick);
            m_aAttribute_Details = Find("Attribute_Details").gameObject;
            m_aTalent_Group = Find("Talent_Group").gameObject;
            m_aNextLevel_Name = Find("NextLevel_Name").GetComponent<Text>();
            m_aNextLevel_Value = Find("NextLevel_Value").GetComponent<Text>();
            m_aToggle_ShuXing = Find("Toggle_ShuXing").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aToggle_ShuXing, OnToggle_ShuXingValueToggle);
            m_aRight_Attribute = Find("Right_Attribute").gameObject;
            m_aToggle_TianFu = Find("Toggle_TianFu").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aToggle_TianFu, OnToggle_TianFuValueChanged);
            m_aRight_Hero_Talent = Find("Right_Hero_Talent").gameObject;
            m_aToggle_Story = Find("Toggle_Story").GetComponent<Toggle>();
            HotFixTools.ToggleAddlistener(m_aToggle_Story, OnToggle_StoryValueChanged);
            m_aRight_Story = Find("Right_Story").gameObject;
            m_aHero_Icon = Find("Hero_Icon").GetComponent<Image>();
            m_aCurHero_CardNumber = Find("CurHero_CardNumber").GetComponent<Text>();
            m_aCurHero_NumSlider = Find("CurHero_NumSlider").GetComponent<Slider>();
            m_aCurSkill_ShengJiNeedGold = Find("CurSkill_ShengJiNeedGold").GetComponent<Text>();
            m_aCurHero_ButtonShengJi = Find("CurHero_ButtonShengJi").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aCurHero_ButtonShengJi, OnCurHero_ButtonShengJiClick);
            m_aCurHero_ButtonShangZhen = Find("CurHero_ButtonShangZhen").GetComponent<Button>();
            HotFixTools.ButtonAddListener(m_aCurHero_ButtonShangZhen, OnCurHero_ButtonShangZhenClick);
            m_aStory_Text = Find("Story_Text").GetComponent<Text>();

        }

        /// <summary>
        /// Right-panel deploy button; deploys the hero last shown by SetHeroUp.
        /// </summary>
        private void OnCurHero_ButtonShangZhenClick()
        {
            OnGroupBtn_ShangZhenClickEvent(aHeroData.m_nSN);
        }

        /// <summary>
        /// Right-panel upgrade button; forwards the values SetHeroUp cached, so it uses the last
        /// refreshed state rather than re-reading save data.
        /// </summary>
        private void OnCurHero_ButtonShengJiClick()
        {
            OnGroupBtn_ShengJiClickEvent(nNeedItemSN, bItem, bGold, fNeedItem, fNeedGold);
        }

        private void OnToggle_StoryValueChanged(bool arg0)
        {
            m_aRight_Story.SetActive(arg0);
        }

        private void OnToggle_TianFuValueChanged(bool arg0)
        {
            m_aRight_Hero_Talent.SetActive(arg0);
        }

        private void OnToggle_ShuXingValueToggle(bool arg0)
        {
            m_aRight_Attribute.SetActive(arg0);
        }

        /// <summary>
        /// Hides the selected card's buttons before opening the story popup for m_nCurSN.
        /// </summary>
        private void OnRight_Hero_DetailsClick()
        {
            if (m_aCurSelectHeroItem != null)
            {
                m_aCurSelectHeroItem.m_aHero_GroupBtn.SetActive(false);
            }
            m_aHotFixHeroStoryUI.Open();
            m_aHotFixHeroStoryUI.SetData(m_nCurSN);
        }

        private void OnBeginDragEvent(bool arg0)
        {
            if (m_aCurSelectHeroItem != null)
            {
                m_aCurSelectHeroItem.m_aHero_GroupBtn.SetActive(false);
            }
        }

        /// <summary>
        /// Runs on every open, so the gold label, card order and right panel reflect current save
        /// data. It needs at least one hero in the design table, since it reads entry 0.
        /// </summary>
        private void DevInit()
        {
            m_aJinBi_Num.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);
            InitCurShowHeroCardData();
            SetLoopScrollData(m_ltCurShowHeroCardData, true);
            // The selection is cleared after the refill, because the cells holding the old item
            // may have been recreated.
            m_aCurSelectHeroItem = null;
            InitRightData();
            m_nCurSN = m_ltCurShowHeroCardData[0].nSN;
        }

        /// <summary>
        /// Fills the right panel from the first card in the sorted list, which is an unlocked hero
        /// whenever any hero is unlocked.
        /// </summary>
        private void InitRightData()
        {
            DesignPlayerPawnData aHeroData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[m_ltCurShowHeroCardData[0].nSN];
            m_aRight_Hero_Name.text = aHeroData.m_strItemName;
            SetHeroUp(aHeroData);
            SetAttributeData(aHeroData);
            SetTalentData(aHeroData);
            SetNextLvUpData(aHeroData);
        }

        /// <summary>
        /// Works out the upgrade cost for the hero's current level and caches it for the upgrade
        /// button. It reads ltUpItem[nLv - 1], so level 1 uses entry 0. In that entry's ltNeedItem,
        /// index 0 holds the gold cost and index 1 holds the fragment item SN (key) and count
        /// (value).
        /// </summary>
        private void SetHeroUp(DesignPlayerPawnData aHeroData)
        {
            this.aHeroData = aHeroData;
            HeroSaveData aSD = Singleton<GameData>.Instance.GetHeroBySN(aHeroData.m_nSN);
            if (aHeroData.ltUpItem == null)
            {
                MyLog.LogError("aHeroData.ltUpItem没有配置！能不能干点人事啊！");
                // When ltUpItem is missing, nothing below runs: the cached flags, costs, deploy
                // button state, icon and story keep their previous values.
                return;
            }
            var aMaterial = aHeroData.ltUpItem[aSD.nLv - 1].ltNeedItem;
            int nItemSN = aMaterial[1].m_nKey;
            nNeedItemSN = nItemSN;
            var aData = Singleton<GameData>.Instance.GetItemSaveData(nItemSN);
            // Fragment count is 0 when the player has no save entry for that item.
            int nNum = 0;
            if (aData != null)
            {
                nNum = aData.nNum;
            }

            float fShengJiNeed = aMaterial[1].m_nValue;
            m_aCurHero_CardNumber.text = nNum.ToString() + "/" + fShengJiNeed.ToString();
            // Float division gives the fill ratio, for example 15 fragments of 20 needed → 0.75. A
            // count above the need gives a ratio over 1, which Unity's Slider clamps to its max.
            m_aCurHero_NumSlider.value = (nNum / fShengJiNeed);
            fNeedItem = fShengJiNeed;
            float fShengJiNeedGold = aMaterial[0].m_nValue;
            fNeedGold = fShengJiNeedGold;
            m_aCurSkill_ShengJiNeedGold.text = fShengJiNeedGold.ToString();

            // Both flags are reset first, so they only become true when the current counts meet
            // the costs.
            bItem = false;
            bGold = false;
            if (nNum >= fShengJiNeed)
            {
                bItem = true;
            }
            if (Singleton<GameData>.Instance.GoldNum >= fShengJiNeedGold)
            {
                bGold = true;
            }

            // The deploy button is disabled when this hero is already the selected battle hero.
            if (aHeroData.m_nSN == Singleton<GameData>.Instance.SelectHeroSN)
            {
                m_aCurHero_ButtonShangZhen.interactable = false;
            }
            else
            {
                m_aCurHero_ButtonShangZhen.interactable = true;
            }
            // The icon is looked up from the save data's nSelectHeroSN, so it shows the deployed
            // hero rather than the hero named on the panel.
            m_aHero_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.HERO,
                Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN).m_aStrIcon);
            // Story text gets a four-space lead-in as a first-line indent.
            m_aStory_Text.text = "    " + aHeroData.ltStory;
        }

        /// <summary>
        /// Shows the bonus of the next level. Levels start at 1 and SetTalentData shows entries
        /// 0..nLv-1, so entry nLv is the one not yet reached. At level 3, entries 0–2 are listed as
        /// talents and entry 3 is previewed here. Only the first attribute of that entry is shown.
        /// </summary>
        private void SetNextLvUpData(DesignPlayerPawnData aHeroData)
        {
            int nLv = Singleton<GameData>.Instance.GetHeroBySN(aHeroData.m_nSN).nLv;
            // The value label is turned back on here because the talent-only branch below may have
            // hidden it on an earlier hero.
            m_aNextLevel_Value.gameObject.SetActive(true);
            if (aHeroData.ltHeroTalentData[nLv].ltAttribute.Count > 0)
            {
                T_BaseCharacterAttribute aS = (T_BaseCharacterAttribute)aHeroData.ltHeroTalentData[nLv].ltAttribute[0].m_nKey;
                // Attack speed, recharge, crit rate and crit damage get a "%" suffix; the other
                // cases show a plain "+value". An attribute type not listed leaves both labels
                // with their previous text.
                switch (aS)
                {
                    case T_BaseCharacterAttribute.ATTACK_SPEED:
                        m_aNextLevel_Name.text = Localization.Get("IDS_HeroNextLvUp_gongsu");
                        m_aNextLevel_Value.text = "+" + aHeroData.ltHeroTalentData[nLv].ltAttribute[0].m_nValue.ToString() + "%";
                        break;
                    case T_BaseCharacterAttribute.ATT_SPEED:
                        m_aNextLevel_Name.text = Localization.Get("IDS_HeroNextLvUp_yisu");
                        m_aNextLevel_Value.text = "+" + aHeroData.ltHeroTalentData[nLv].ltAttribute[0].m_nValue.ToString();
                        break;
                    case T_BaseCharacterAttribute.ATT_POWER:
                        m_aNextLevel_Name.text = Localization.Get("IDS_HeroNextLvUp_gongji");
                        m_aNextLevel_Value.text = "+" + aHeroData.ltHeroTalentData[nLv].ltAttribute[0].m_nValue.ToString();
                        break;
                    case T_BaseCharacterAttribute.HP:
                        m_aNextLevel_Name.text = Localization.Get("IDS_HeroNextLvUp_shengming");
                        m_aNextLevel_Value.text = "+" + aHeroData.ltHeroTalentData[nLv].ltAttribute[0].m_nValue.ToString();
                        break;
                    case T_BaseCharacterAttribute.REN_CLOSE:
                        m_aNextLevel_Name.text = Localization.Get("IDS_HeroNextLvUp_huineng");
                        m_aNextLevel_Value.text = "+" + aHeroData.ltHeroTalentData[nLv].ltAttribute[0].m_nValue.ToString() + "%";
                        break;
                    case T_BaseCharacterAttribute.RESTORE:
                        m_aNextLevel_Name.text = Localization.Get("IDS_HeroNextLvUp_nengliang");
                        m_aNextLevel_Value.text = "+" + aHeroData.ltHeroTalentData[nLv].ltAttribute[0].m_nValue.ToString();
                        break;
                    case T_BaseCharacterAttribute.BAO_JI_PERCENT:
                        m_aNextLevel_Name.text = Localization.Get("IDS_HeroNextLvUp_baoji");
                        m_aNextLevel_Value.text = "+" + aHeroData.ltHeroTalentData[nLv].ltAttribute[0].m_nValue.ToString() + "%";
                        break;
                    case T_BaseCharacterAttribute.BAO_SHANG_PERCENT:
                        m_aNextLevel_Name.text = Localization.Get("IDS_HeroNextLvUp_baoshang");
                        m_aNextLevel_Value.text = "+" + aHeroData.ltHeroTalentData[nLv].ltAttribute[0].m_nValue.ToString() + "%";
                        break;
                }
            }
            else
            {
                // With no attribute on the next level, the talent description takes the name label
                // and the value label is hidden.
                m_aNextLevel_Value.gameObject.SetActive(false);
                m_aNextLevel_Name.text = aHeroData.ltHeroTalentData[nLv].strTalentDes;
            }
        }

        /// <summary>
        /// Rebuilds the talent rows: one prefab instance per reached level whose description is not
        /// null, in level order. A null ltHeroTalentData leaves the list empty.
        /// </summary>
        private void SetTalentData(DesignPlayerPawnData aHeroData)
        {
            foreach (var a in ltHeroTalent)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(a.transform);
            }
            ltHeroTalent.Clear();
            if (aHeroData.ltHeroTalentData == null)
            {
                return;
            }
            int nLevel = Singleton<GameData>.Instance.GetHeroBySN(aHeroData.m_nSN).nLv;
            for (int s = 0; s < nLevel; s++)
            {
                string strBf = aHeroData.ltHeroTalentData[s].strTalentDes;
                if (strBf != null)
                {
                    GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_heroui/Talent_GameObject.prefab",null);
                    // Re-parenting can alter the local scale, so it is reset to one to match the
                    // layout.
                    aObj.transform.SetParent(m_aTalent_Group.transform);
                    aObj.transform.localScale = Vector3.one;
                    ltHeroTalent.Add(aObj);
                    HotFixHeroTalentItem aItem = new HotFixHeroTalentItem(aObj.transform);
                    aItem.SetData(strBf);
                }
            }
        }

        /// <summary>
        /// Rebuilds exactly eight attribute rows in a fixed order: HP, attack, crit rate, crit
        /// damage, attack speed, move speed, restore, recharge. Each row reads its own value from
        /// aHeroData.
        /// </summary>
        private void SetAttributeData(DesignPlayerPawnData aHeroData)
        {
            foreach (var a in ltHeroAttItem)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(a.transform);
            }
            ltHeroAttItem.Clear();
            for (int i = 0; i < 8; i++)
            {
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Assets/Art/pgbundle/UI/package_hotfix_heroui/Details_.prefab", null);
                aObj.transform.SetParent(m_aAttribute_Details.transform);
                aObj.transform.localScale = Vector3.one;
                ltHeroAttItem.Add(aObj);
                HotFixHeroAttributeItem aItem = new HotFixHeroAttributeItem(aObj.transform);
                switch (i)
                {
                    case 0:
                        aItem.SetData(T_BaseCharacterAttribute.HP, aHeroData);
                        break;
                    case 1:
                        aItem.SetData(T_BaseCharacterAttribute.ATT_POWER, aHeroData);
                        break;
                    case 2:
                        aItem.SetData(T_BaseCharacterAttribute.BAO_JI_PERCENT, aHeroData);
                        break;
                    case 3:
                        aItem.SetData(T_BaseCharacterAttribute.BAO_SHANG_PERCENT, aHeroData);
                        break;
                    case 4:
                        aItem.SetData(T_BaseCharacterAttribute.ATTACK_SPEED, aHeroData);
                        break;
                    case 5:
                        aItem.SetData(T_BaseCharacterAttribute.ATT_SPEED, aHeroData);
                        break;
                    case 6:
                        aItem.SetData(T_BaseCharacterAttribute.RESTORE, aHeroData);
                        break;
                    case 7:
                        aItem.SetData(T_BaseCharacterAttribute.REN_CLOSE, aHeroData);
                        break;
                }
            }

        }

        /// <summary>
        /// Makes one card per design hero, marks whether the player owns it, and sorts so owned
        /// heroes come first.
        /// </summary>
        private void InitCurShowHeroCardData()
        {
            m_ltCurShowHeroCardData.Clear();
            foreach (var s in Singleton<GameRunTimeData>.Instance.m_aAllHeroData)
            {
                HeroCardData aS = new HeroCardData();
                aS.nSN = s.Value.m_nSN;
                aS.bUnLock = Singleton<GameData>.Instance.HaveHero(s.Value.m_nSN);
                m_ltCurShowHeroCardData.Add(aS);
            }
            SortSkillItemData(m_ltCurShowHeroCardData);
        }

        private void SortSkillItemData(List<HeroCardData> lt)
        {
            // Unlocked heroes come first, and each group is ordered by ascending SN.
            lt.Sort((HeroCardData a, HeroCardData b) => {
                if (a.bUnLock && !b.bUnLock)
                {
                    return -1;
                }
                else if (!a.bUnLock && b.bUnLock)
                {
                    return 1;
                }
                else
                {
                    return a.nSN.CompareTo(b.nSN);
                }
            });
        }

        /// <summary>
        /// Hands the cards to the loop scroll and hooks cell creation and deletion so mapLoopItem
        /// follows the live cells. bRefill=true rebuilds cells from the start; false only redraws
        /// the existing cells.
        /// </summary>
        private void SetLoopScrollData(List<HeroCardData> arr, bool bRefill)
        {
            m_aLoopScrollHeroCard.totalCount = arr.Count;
            m_aLoopScrollHeroCard.SetObjectsToFill(arr.ToArray(), OnSetScrollCellContent);
            m_aLoopScrollHeroCard.OnAddNewItemEvent = OnAddNewItemEvent;
            m_aLoopScrollHeroCard.OnDelItemEvent = OnDelItemEvent;
            if (bRefill)
            {
                m_aLoopScrollHeroCard.RefillCells();
            }
            else
            {
                m_aLoopScrollHeroCard.RefreshCells();
            }
        }

        /// <summary>
        /// Drops the wrapper of a cell the scroll is removing, so later fills don't reach a dead
        /// cell.
        /// </summary>
        private void OnDelItemEvent(Transform aObj)
        {
            if (mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Remove(aObj.name);
            }
        }

        /// <summary>
        /// Wraps each newly created cell and routes its icon, deploy and upgrade clicks back into
        /// this class.
        /// </summary>
        private void OnAddNewItemEvent(GameObject aObj)
        {
            HotFixLoopHeroItem aItem = new HotFixLoopHeroItem(aObj.transform);
            aItem.OnHero_IconClickEvent = OnHero_IconClickEvevt;
            aItem.OnGroupBtn_ShangZhenClickEvent = OnGroupBtn_ShangZhenClickEvent;
            aItem.OnGroupBtn_ShengJiClickEvent = OnGroupBtn_ShengJiClickEvent;
            if (!mapLoopItem.ContainsKey(aObj.name))
            {
                mapLoopItem.Add(aObj.name, aItem);
            }
            else
            {
                mapLoopItem[aObj.name] = aItem;
            }
        }

        /// <summary>
        /// sn is the fragment item to deduct. arg1 and arg2 are the fragment and gold affordability
        /// flags, and item and gold are the costs. The right-panel button supplies the values
        /// cached by SetHeroUp.
        /// </summary>
        private void OnGroupBtn_ShengJiClickEvent(int sn, bool arg1, bool arg2, float item, float gold)
        {
            // Enforces the world level cap for the hero that gains the level, m_nCurSN (the first
            // listed hero when no item is selected).
            var aSD = Singleton<GameRunTimeData>.Instance.GetCurDesignWordLv();
            // The cap check below reads the level of the hero that will gain it, so it uses the
            // same hero as AddHeroLvUp.
            HeroSaveData aHD = new HeroSaveData();
            if (m_aCurSelectHeroItem != null)
            {
                aHD = Singleton<GameData>.Instance.GetHeroBySN(m_nCurSN);
            }
            else
            {
                aHD = Singleton<GameData>.Instance.GetHeroBySN(m_ltCurShowHeroCardData[0].nSN);
            }

            if (aHD.nLv >= aSD.nHeroMaxLv)
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne("侬晓得世界等级是什么伐？不晓得就去点点首页的左上角好伐？");
                return;
            }

            if (arg1 && arg2)
            {
                // Level, items and gold change together, and only when both flags were true when
                // they were cached. sn is the fragment item to deduct; the level goes to m_nCurSN.
                Singleton<GameData>.Instance.AddHeroLvUp(m_nCurSN, 1);
                // Costs are truncated to int before being deducted, for example 20.0 fragments →
                // 20.
                Singleton<GameData>.Instance.SubItem(sn, (int)item);
                Singleton<GameData>.Instance.SubGoldNum((int)gold);
                Singleton<UIManager>.Instance.OpenMessageBoxOne("努力总算是有所收获，向你表示祝贺！\n" + $"并且这边已扣除您{item}块碎片和{gold}块钱\n祝您生活愉快!");
                if (m_aCurSelectHeroItem != null)
                {
                    m_aCurSelectHeroItem.m_aHero_GroupBtn.SetActive(false);
                }

                // After an upgrade the list is rebuilt and re-sorted, and the right panel goes
                // back to the first hero in the list, with no card selected.
                m_aCurSelectHeroItem = null;
                InitCurShowHeroCardData();
                SetLoopScrollData(m_ltCurShowHeroCardData, true);
                InitRightData();
                m_nCurSN = m_ltCurShowHeroCardData[0].nSN;
                // The gold label is refreshed last, after the deduction above.
                m_aJinBi_Num.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);
            }
            else
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne($"你仔细瞧瞧是碎片不够还是钱不够？\n需要{item}个碎片，{gold}块钱，再去攒攒？");
            }
        }

        /// <summary>
        /// Makes obj the battle hero, shows its icon, and disables deploy on both the open card and
        /// the right panel, since that hero is now deployed.
        /// </summary>
        private void OnGroupBtn_ShangZhenClickEvent(int obj)
        {
            Singleton<GameData>.Instance.SelectHeroSN = obj;
            m_aHero_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.HERO, obj).m_aStrIcon);
            if (m_aCurSelectHeroItem != null)
            {
                m_aCurSelectHeroItem.m_aGroupBtn_ShangZhen.interactable = false;
            }
            m_aCurHero_ButtonShangZhen.interactable = false;
        }

        /// <summary>
        /// Clicks on locked heroes are ignored and leave the selection as it is. Otherwise the
        /// previous card's buttons are hidden, unless it is the same card, and the new card becomes
        /// the selection.
        /// </summary>
        private void OnHero_IconClickEvevt(int sn, HotFixLoopHeroItem aItem)
        {
            if (!Singleton<GameData>.Instance.HaveHero(sn))
            {
                return;
            }

            if (m_aCurSelectHeroItem != null && m_aCurSelectHeroItem != aItem)
            {
                m_aCurSelectHeroItem.m_aHero_GroupBtn.SetActive(false);
            }
            m_nCurSN = sn;
            m_aCurSelectHeroItem = aItem;
            m_aCurSelectHeroItem.m_aHero_GroupBtn.SetActive(true);
            // SetRightData must run before SetCurSelectHeroItemData; both read m_nCurSN and the
            // new selection set just above.
            SetRightData();
            SetCurSelectHeroItemData();
        }

        /// <summary>
        /// Deploy on the selected card is enabled unless that card is already the battle hero.
        /// </summary>
        private void SetCurSelectHeroItemData()
        {
            m_aCurSelectHeroItem.m_aGroupBtn_ShangZhen.interactable = true;
            if (m_aCurSelectHeroItem.m_nSN == Singleton<GameData>.Instance.SelectHeroSN)
            {
                m_aCurSelectHeroItem.m_aGroupBtn_ShangZhen.interactable = false;
            }
        }

        /// <summary>
        /// Same refresh as InitRightData, but for m_nCurSN instead of the first card.
        /// </summary>
        private void SetRightData()
        {
            DesignPlayerPawnData aHeroData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[m_nCurSN];
            m_aRight_Hero_Name.text = aHeroData.m_strItemName;
            m_aHero_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignPlayerPawnData>(T_DesignData.HERO,
                Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN).m_aStrIcon);
            SetHeroUp(aHeroData);
            SetAttributeData(aHeroData);
            SetTalentData(aHeroData);
            SetNextLvUpData(aHeroData);
        }

        /// <summary>
        /// Passes cell data to the wrapper registered under the cell's name; cells without a
        /// wrapper are skipped.
        /// </summary>
        private void OnSetScrollCellContent(Transform aTran, object a, int idx)
        {
            if (mapLoopItem.ContainsKey(aTran.name))
            {
                mapLoopItem[aTran.name].ScrollCellContent(a, idx);
            }
        }

        /// <summary>
        /// After closing, counts the heroes that can be upgraded and pushes that number to the
        /// "Lobby.hero" red-dot key.
        /// </summary>
        private void OnTop_BackClick()
        {
            Close();
            int nRedNum = Singleton<GameData>.Instance.GetCanUpHeroNum();
            HotFixSingleton<RedManager>.Instance.SetInvoke("Lobby.hero", nRedNum);
        }

        /// <summary>
        /// Every open reloads data through DevInit, so the screen never shows stale state from the
        /// last visit.
        /// </summary>
        public override void OnUIOpen()
        {
            base.OnUIOpen();
            DevInit();
        }

        public override void Release()
        {
            base.Release();
        }

        public override void Open()
        {
            base.Open();
        }

        /// <summary>
        /// Runs the base close, notifies any OnHotFixHeroUICloseEvent subscriber, then hides the
        /// open card's buttons so they are closed on the next open.
        /// </summary>
        public override void Close()
        {
            base.Close();
            if (OnHotFixHeroUICloseEvent != null)
            {
                OnHotFixHeroUICloseEvent();
            }
            if (m_aCurSelectHeroItem != null)
            {
                m_aCurSelectHeroItem.m_aHero_GroupBtn.SetActive(false);
            }
        }

        /// <summary>
        /// Registers the window at menu level and resolves its prefab path from the "hotfixheroui"
        /// key before loading.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixheroui");
        }
    }
}
