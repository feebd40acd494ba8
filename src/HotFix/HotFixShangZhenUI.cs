/*
 * Pop-up window that shows one skill's card next to four slot buttons, and reports which slot the
 * player taps. SetData stores the skill's SN and paints the slot buttons with the icons of the
 * currently selected skills. It then fills the card with the skill's level, name, short
 * description and card count toward the next level. A slot tap closes the window and reports the
 * stored SN with a zero-based slot index through OnShangZhenUI_SkillClickEvent; a background tap
 * reports through OnShangZhenUI_BGClickEvent and then closes. Init sets the window level and
 * prefab path that Open relies on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix
{
    public class HotFixShangZhenUI : HotFixUIBase
    {
        /// <summary>
        /// Receives the SN from SetData and the tapped slot index: 0 for ShangZhenUI_Skill_1 up to
        /// 3 for ShangZhenUI_Skill_4.
        /// </summary>
        public Action<int, int> OnShangZhenUI_SkillClickEvent;

        public Action OnShangZhenUI_BGClickEvent;

        #region 生成成员

        private GameObject m_aShangZhenUI_BG;

        private Text m_aLv_Text;

        private Image m_aIcon_Image;

        private Text m_aSkillCard_name;

        private Text m_aSkillCard_miaoShu;

        private Slider m_aSkillCard_numSlider;

        private Text m_anumSlider_num;

        /// <summary>
        /// Slot buttons in index order 0 to 3; SetData paints them by position, so slot i shows the
        /// i-th entry of GetCurSelectSkill's list.
        /// </summary>
        List<GameObject> m_aShangZhenUI_Skill = new List<GameObject>();

        #endregion

        /// <summary>
        /// SN of the skill shown on the card; set by SetData and passed out with every slot tap.
        /// </summary>
        private int m_nSN;

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aShangZhenUI_BG = Find("ShangZhenUI_BG").gameObject;
            // Removing listeners before adding keeps a single handler per button if this runs
            // again on the same objects.
            m_aShangZhenUI_BG.GetComponent<Button>().onClick.RemoveAllListeners();
            m_aShangZhenUI_BG.GetComponent<Button>().onClick.AddListener(OnShangZhenUI_BGClick);

            GameObject aGameObject = Find("ShangZhenUI_Skill_1").gameObject;
            aGameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            aGameObject.GetComponent<Button>().onClick.AddListener(OnShangZhenUI_Skill_1Click);
            m_aShangZhenUI_Skill.Add(aGameObject);

            aGameObject = Find("ShangZhenUI_Skill_2").gameObject;
            aGameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            aGameObject.GetComponent<Button>().onClick.AddListener(OnShangZhenUI_Skill_2Click);
            m_aShangZhenUI_Skill.Add(aGameObject);

            aGameObject = Find("ShangZhenUI_Skill_3").gameObject;
            aGameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            aGameObject.GetComponent<Button>().onClick.AddListener(OnShangZhenUI_Skill_3Click);
            m_aShangZhenUI_Skill.Add(aGameObject);

            aGameObject = Find("ShangZhenUI_Skill_4").gameObject;
            aGameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            aGameObject.GetComponent<Button>().onClick.AddListener(OnShangZhenUI_Skill_4Click);
            m_aShangZhenUI_Skill.Add(aGameObject);

            m_aLv_Text = Find("Lv_Text").GetComponent<Text>();

            m_aIcon_Image = Find("Icon_Image").GetComponent<Image>();

            m_aSkillCard_name = Find("SkillCard_name").GetComponent<Text>();

            m_aSkillCard_miaoShu = Find("SkillCard_miaoShu").GetComponent<Text>();

            m_aSkillCard_numSlider = Find("SkillCard_numSlider").GetComponent<Slider>();

            m_anumSlider_num = Find("numSlider_num").GetComponent<Text>();

        }

        private void OnShangZhenUI_BGClick()
        {
            // Here the event fires before Close, while the slot handlers close first and then
            // fire.
            OnShangZhenUI_BGClickEvent?.Invoke();
            Close();
        }

        #region 按钮回调

        private void OnShangZhenUI_Skill_4Click()
        {
            // Close runs before the event, so any handler runs after the window has already been
            // closed.
            Close();
            OnShangZhenUI_SkillClickEvent?.Invoke(m_nSN, 3);
        }

        private void OnShangZhenUI_Skill_3Click()
        {
            Close();
            OnShangZhenUI_SkillClickEvent?.Invoke(m_nSN, 2);
        }

        private void OnShangZhenUI_Skill_2Click()
        {
            Close();
            OnShangZhenUI_SkillClickEvent?.Invoke(m_nSN, 1);
        }

        private void OnShangZhenUI_Skill_1Click()
        {
            Close();
            OnShangZhenUI_SkillClickEvent?.Invoke(m_nSN, 0);
        }

        #endregion

        public void SetData(int nSN)
        {
            m_nSN = nSN;
            List<int> ltCurSelectSkillNum = Singleton<GameData>.Instance.GetCurSelectSkill();

            // One icon per selected skill; if the list is shorter, the remaining slot sprites stay
            // as they were.
            for (int i = 0; i < ltCurSelectSkillNum.Count; i++)
            {
                SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(ltCurSelectSkillNum[i]);
                m_aShangZhenUI_Skill[i].GetComponent<Image>().sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aSkillData.SkillIconPath);
            }

            // The card is filled last, so for an unknown SN the slot icons are already set before
            // the window closes.
            SetSkillCardData();
        }

        public void SetSkillCardData()
        {
            SkillData aSkillData = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(m_nSN);
            // Unknown SN: the window closes and none of the card texts are touched.
            if (aSkillData == null)
            {
                Close();
                return;
            }

            // The level also selects the config row below: level 1 reads index 0 of the matching
            // quality list.
            var TrueLv = Singleton<GameData>.Instance.GetSkillLvBySN(m_nSN);
            m_aLv_Text.text = TrueLv.ToString();

            m_aIcon_Image.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aSkillData.SkillIconPath);
            m_aSkillCard_name.text = aSkillData.m_strSkillName;
            m_aSkillCard_miaoShu.text = MyTools.GetSkillShortDescribe(aSkillData, TrueLv);
            
            var num = Singleton<GameData>.Instance.GetSkillCardNumBySN(aSkillData.m_nSN);
            int StarNum = 0;
            // Quality chooses which level-up table supplies the needed card count; any quality not
            // listed leaves StarNum at 0.
            switch (aSkillData.m_eQuality)
            {
                case T_Quality.White:
                    StarNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1PuTongSkillLvUpCardNumAndGold[TrueLv - 1].m_nKey;
                    break;
                case T_Quality.Green:
                    StarNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1XiYouSkillLvUpCardNumAndGold[TrueLv - 1].m_nKey;
                    break;
                case T_Quality.Blue:
                    StarNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ShiShiSkillLvUpCardNumAndGold[TrueLv - 1].m_nKey;
                    break;
                case T_Quality.Purple:
                    StarNum = Singleton<GameRunTimeData>.Instance.m_aConfigSkillHeroData.ltQua1ChuanShuoSkillLvUpCardNumAndGold[TrueLv - 1].m_nKey;
                    break;
            }
            m_anumSlider_num.text = num.ToString() + "/" + StarNum.ToString();
            // The float cast avoids integer division: 3 owned against 10 needed shows "3/10" and
            // sets the slider to 0.3, whereas int division would give 0.
            m_aSkillCard_numSlider.value = (float)num / StarNum;
        }

        public override void Init()
        {
            base.Init();
            // The window goes on the menu level, and its prefab path is looked up by key before
            // any Open.
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixshangzhenui");
        }

        /// <summary>
        /// Open and Close add nothing to the base behaviour.
        /// </summary>
        public override void Open()
        {
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
