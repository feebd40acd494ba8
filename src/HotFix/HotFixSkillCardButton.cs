/*
 * Drives one skill card in a scrolling list. ScrollCellContent takes a SkillCardData for a cell
 * and passes its skill number to SetData, which fills the name, quality background, level,
 * card-count progress, description and icon from the runtime and saved-game singletons. SetData
 * also sets the button states: deploy is disabled when the skill is already in the current
 * selection, and breakthrough replaces upgrade at a level cap. InitLoadSucceeObj must run first,
 * since it finds the child widgets and wires the card and its three buttons to handlers that
 * forward to the public Action fields.
 */
using HotFix;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixSkillCardButton : HotFixUICom
    {
        //外部事件
        public System.Action<object> OnClickScrollItemCallEvent;//单个技能卡按下事件
        public System.Action<int> OnClickShangZhenButtonEvent;//上阵按钮按下事件
        public System.Action<HotFixSkillCardButton> OnClickHotFixSkillCardButtonEvent;//单个技能卡按下事件
        public System.Action<SkillData> OnShengJiClickEvent;//升级事件
        public System.Action<int> OnTuPoClickEvent;//突破事件
        public Button m_aSkillCard;
        public Text m_aSkillCard_Name;
        public Image m_aSkillCard_Icon;
        public Text m_aSkillCard_LV;
        public Text m_aSkillCard_MiaoShu;
        public Slider m_aSkillCard_NumSlider;
        public Text m_aSkillCard_CardNumber;

        public GameObject m_aSkillCard_SelectImage;

        public Button m_aButtonGroup_ShangZhen;
        public Button m_aButtonGroup_ShengJi;
        public Button m_aButtonGroup_TuPo;

        //是否解锁
        public bool bLock = false;

        public int nLv = 0;
        public int nCardNum;

        public int m_nSN;
        public SkillData m_aSkillData;
        public SkillCardData m_aSkillCardData;
        public int idx;
        public bool bEmpty; //空白卡片吗 或卡片替换

        /// <summary>
        /// Looks up each child widget by name under the loaded object and binds the clicks; the
        /// root object itself must carry a Button here and an Image for SetData.
        /// </summary>
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aSkillCard_Name = Find("SkillCard_Name").GetComponent<Text>();
            m_aSkillCard_Icon = Find("SkillCard_Icon").GetComponent<Image>();
            m_aSkillCard_LV = Find("SkillCard_LV").GetComponent<Text>();
            m_aSkillCard_MiaoShu = Find("SkillCard_MiaoShu").GetComponent<Text>();
            m_aSkillCard_NumSlider = Find("SkillCard_NumSlider").GetComponent<Slider>();
            m_aSkillCard_CardNumber = Find("SkillCard_CardNumber").GetComponent<Text>();
            m_aSkillCard = m_aObj.GetComponent<Button>();
            // Clearing listeners before adding means a repeated load does not bind the handler
            // twice, which would fire each event twice per click.
            m_aSkillCard.onClick.RemoveAllListeners();
            m_aSkillCard.onClick.AddListener(SkillCardButtonOnClick);
            m_aSkillCard_SelectImage = Find("SkillCard_SelectImage").gameObject;

            m_aButtonGroup_ShangZhen = Find("ButtonGroup_ShangZhen").GetComponent<Button>();
            m_aButtonGroup_ShangZhen.onClick.RemoveAllListeners();
            m_aButtonGroup_ShangZhen.onClick.AddListener(ButtonShangZhenOnClick);

            m_aButtonGroup_ShengJi = Find("ButtonGroup_ShengJi").GetComponent<Button>();
            m_aButtonGroup_ShengJi.onClick.RemoveAllListeners();
            m_aButtonGroup_ShengJi.onClick.AddListener(OnButtonGroup_ShengJiClickEvent);
            m_aButtonGroup_TuPo = Find("ButtonGroup_TuPo").GetComponent<Button>();
            m_aButtonGroup_TuPo.onClick.RemoveAllListeners();
            m_aButtonGroup_TuPo.onClick.AddListener(OnButtonGroup_TuPoClickEvent);

        }

        /// <summary>
        /// Forwards the upgrade click with the whole SkillData, while deploy and breakthrough pass
        /// only m_nSN; this is null if SetData found no skill.
        /// </summary>
        public void OnButtonGroup_ShengJiClickEvent()
        {
            OnShengJiClickEvent?.Invoke(m_aSkillData);
        }

        public void OnButtonGroup_TuPoClickEvent()
        {
            OnTuPoClickEvent?.Invoke(m_nSN);
        }

        public void ButtonShangZhenOnClick()
        {
            OnClickShangZhenButtonEvent?.Invoke(m_nSN);
        }

        public void SetData(int nSN)
        {
            m_nSN = nSN;
            m_aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(nSN);
            // An unknown skill returns here before any widget is touched, so the card keeps
            // whatever text and sprites it showed before, while m_nSN already holds the new
            // number.
            if (m_aSkillData == null)
            {
                return;
            }
            // The background sprite name is this atlas prefix plus the quality's enum value plus
            // one, so an enum value of 0 gives the suffix 1.
            var Pingzhi = "Assets/Art/pgbundle/package_altas_hotfix_skillui/SkillUINew.spriteatlas:beijing";
            Pingzhi += ((int)m_aSkillData.m_eQuality+1).ToString();
            m_aObj.GetComponent<Image>().sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(Pingzhi);
            m_aSkillCard_Name.text = m_aSkillData.m_strSkillName;
            // nLv is the saved level at this point; it indexes the upgrade table below before any
            // scene override is applied.
            nLv = Singleton<GameData>.Instance.GetSkillLvBySN(m_aSkillData.m_nSN);
            m_aSkillCard_LV.text = nLv.ToString();
            nCardNum = Singleton<GameData>.Instance.GetSkillCardNumBySN(m_aSkillData.m_nSN);
            var nNeedCardNum = 0;
            // Each quality has its own upgrade table indexed by level minus one; level 1 reads
            // entry 0, and a level of 0 or above the table length would throw. A quality outside
            // these four leaves nNeedCardNum at 0.
            switch (m_aSkillData.m_eQuality)
            {
                case T_Quality.GENERAL:
                    nNeedCardNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1PuTongSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                    break;
                case T_Quality.RARE:
                    nNeedCardNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1XiYouSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                    break;
                case T_Quality.EPIC:
                    nNeedCardNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ShiShiSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                    break;
                case T_Quality.LEGEND:
                    nNeedCardNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ChuanShuoSkillLvUpCardNumAndGold[nLv - 1].m_nKey;
                    break;

            }
            m_aSkillCard_CardNumber.text = nCardNum.ToString()+"/"+nNeedCardNum.ToString();
            // Integer division is avoided by the float cast, so 3 owned of 5 needed gives 0.6.
            // With nNeedCardNum at 0 this yields infinity or NaN instead of throwing.
            m_aSkillCard_NumSlider.value = (float)nCardNum / nNeedCardNum;
            // These scenes show the card at level 1. The override comes after the card count and
            // slider, so those still use the saved level, while the description and the
            // breakthrough check use the overridden one.
            if (PublicConst.m_eCurSceneType==T_CopeSceneType.BreakSkill
                || PublicConst.m_eCurSceneType == T_CopeSceneType.PrestigeArenaFight)
            {
                nLv = 1;
            }


            // In this scene, when the Rank_1000 event is present, the card is shown at the skill's
            // full level instead.
            if (PublicConst.m_eCurSceneType == T_CopeSceneType.THIEVESTOWER && Singleton<RandomEventManager>.Instance.HasKey(T_Globe_Event.Rank_1000))
            {
                nLv = MyTools.GetSkillFullLv(m_aSkillData.m_nSN);
            }

            Debug.Log("UIManager.Instance.SetSpriteFromSpriteAtlas(m_aSkillData.SkillIconPath)"+ Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(m_aSkillData.SkillIconPath));
            m_aSkillCard_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(m_aSkillData.SkillIconPath);
            m_aSkillCard_MiaoShu.text = MyTools.GetSkillShortDescribe(m_aSkillData, nLv);
            
            // Deploy stays enabled unless nSN already appears in the current selection list.
            List<int> CustomSkill = Singleton<GameData>.Instance.GetCurSelectSkill();
            m_aButtonGroup_ShangZhen.interactable = true;
            foreach (var item in CustomSkill)
            {
                if (item == nSN)
                {
                    m_aButtonGroup_ShangZhen.interactable = false;
                    break;
                }
            }
            // Breakthrough replaces upgrade only when the level equals the cap at index i and the
            // skill's breakthrough level is exactly i.
            m_aButtonGroup_ShengJi.gameObject.SetActive(true);
            m_aButtonGroup_TuPo.gameObject.SetActive(false);
            // Example: with caps [10, 20], a skill at level 20 with breakthrough level 1 shows
            // breakthrough at i = 1. At breakthrough level 0 it matches neither index and keeps
            // upgrade.
            for (int i = 0; i < Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.NeedBreakSkillLv.Count; i++)
            {
                if (nLv == Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.NeedBreakSkillLv[i]&& i == Singleton<GameData>.Instance.GetSkillBreakLvBySN(m_nSN))
                {
                    m_aButtonGroup_ShengJi.gameObject.SetActive(false);
                    m_aButtonGroup_TuPo.gameObject.SetActive(true);
                    return;
                }
            }
        }
        /// <summary>
        /// Passes the card itself, so a listener can read m_nSN, idx or bEmpty from it.
        /// </summary>
        void SkillCardButtonOnClick()
        {
            OnClickHotFixSkillCardButtonEvent?.Invoke(this);
        }

        /// <summary>
        /// a must be a SkillCardData; any other type makes the as cast yield null, and the next
        /// line then throws. idx is stored on the card so listeners receiving the card can read its
        /// cell position.
        /// </summary>
        public void ScrollCellContent(object a, int idx)
        {
            m_aSkillCardData = a as SkillCardData;
            bEmpty = m_aSkillCardData.bEmpty;
            this.idx = idx;
            SetData(m_aSkillCardData.nSN);
        }

        public HotFixSkillCardButton(Transform aTran) : base(aTran)
        {
        }
    }
}
