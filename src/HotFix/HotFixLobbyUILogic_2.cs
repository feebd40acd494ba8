/*
 * Drives the lobby HUD screen. When its assets finish loading, it creates each sub-screen logic
 * object, caches the header widgets (avatar, experience, diamonds, gold, level) and wires the
 * lobby buttons to open the matching screens. The hero, skill, task and drifting bottle screens
 * call OnHotFixAllUICloseEvent when they close, and that handler re-reads save data to refresh the
 * header. The task screen's jump events send the player to whichever screen its requirement needs.
 * Red-point callbacks are registered in OnUIOpen and removed in RemoveListener. The boss, brawl
 * and resume flows set the shared PublicConst scene fields before StartGameEvent builds the skill
 * list from them.
 */
using HotFix;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using Object = UnityEngine.Object;


namespace HotFix
{
    /// <summary>
    /// Sub-screen objects and cached widgets are only assigned in InitLoadSucceeObj, so the click
    /// handlers and RefreshLobbyUI depend on that callback having run first.
    /// </summary>
    public class HotFixLobbyUILogic_2 : HotFixUIBase
    {
        /// <summary>
        /// Each field holds the badge currently shown on its button, or null when the count is
        /// zero. The red-point handlers destroy the old badge before making a new one, so each
        /// button has at most one badge.
        /// </summary>
        private HotFixCommonRedPointItem aHotFixCommonRedPointItem_Skill;
        private HotFixCommonRedPointItem aHotFixCommonRedPointItem_Hero;
        private HotFixCommonRedPointItem aHotFixCommonRedPointItem_Task;

        /// <summary>
        /// Created and initialized in InitLoadSucceeObj. Release calls Release on the skill,
        /// challenge, chest, stage and drifting bottle screens.
        /// </summary>
        private HotFixHeroUILogic_2 m_aHotFixHeroUILogic;
        private HotFixSkillUILogic_2 m_aHotFixSkillUILogic;
        private HotFixChuangGuanUILogic_2 m_aHotFixChuangGuanUILogic;
        private HotFixBaoxiangUILogic m_aHotFixBaoxiangUILogic;
        private HotFixChallengeUILogic m_aHotFixChallengeUILogic;
        private HotFixDriftingBottleUILogic m_aHotFixDriftingBottleUILogic;
        private HotFixTaskUILogic m_aHotFixTaskUILogic;
        private HotFixWorldUILogic m_aHotFixWorldUILogic;
        private HotFixBagUILogic m_aHotFixBagUILogic;
        private HotFixTempleUILogic aHotFixTempleUILogic;
        /// <summary>
        /// These public widget references are cached so RefreshLobbyUI can update them without
        /// searching the hierarchy again.
        /// </summary>
        public Image m_aImageTouXiang; //头像Image
        public Slider m_aSliderJingYanTiao;//经验条Image
        public Text m_aTextZuanSHi;//钻石Text
        public Text m_aTextJinBi;//金币Text
        public Text m_aTextName;//名称Text
        public Text m_aTextLV;//lv Text
        /// <summary>
        /// Shows experience as "current/max", next to the slider.
        /// </summary>
        private Text ajingyantiao_num;
        
        //界面按钮
        private Button m_ahero_ButtonWorld;
        private Button m_aButtonChongQian;
        private Button m_aButtonChuangGuan;
        private Button m_aButtonBOSS;
        private Button m_aButtonDaLuanDou;
        private Button m_aButtonDaQunJia;
        private Button m_aButtonHuoDong;
        private Button m_aButtonPiaoLiuPing;
        private Button m_aButtonShop;
        private Button m_aButtonKaiBao;
        private Button m_aButtonLanHuo;
        private Button m_aButtonTiaoZhan;
        private Button m_aButtonHero;
        private Button m_aButtonSkill;
        private Button m_aButtonChengJiu;
        private Button m_aButtonShenDian;
        private Button m_aButtonBag;

        /// <summary>
        /// 资源加载成功
        /// </summary>
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            // Wiring this close event to OnHotFixAllUICloseEvent makes the header re-read
            // currency, level and experience after the player returns from this screen; the hero,
            // skill and task screens below are wired the same way.
            m_aHotFixDriftingBottleUILogic = new HotFixDriftingBottleUILogic();
            m_aHotFixDriftingBottleUILogic.Init();
            m_aHotFixDriftingBottleUILogic.OnHotFixDriftingBottleUICloseEvent = OnHotFixAllUICloseEvent;

            m_aHotFixHeroUILogic = new HotFixHeroUILogic_2();
            m_aHotFixHeroUILogic.Init();
            m_aHotFixHeroUILogic.OnHotFixHeroUICloseEvent = OnHotFixAllUICloseEvent;
            m_aHotFixSkillUILogic = new HotFixSkillUILogic_2();
            m_aHotFixSkillUILogic.Init();
            m_aHotFixSkillUILogic.OnHotFixSkillUICloseEvent = OnHotFixAllUICloseEvent;

            m_aHotFixChuangGuanUILogic = new HotFixChuangGuanUILogic_2();
            m_aHotFixChuangGuanUILogic.Init();
            // The stage screen's jump-to-skill event opens the skill screen, and its back button
            // opens the hero screen. It also gets a back-reference to this lobby.
            m_aHotFixChuangGuanUILogic.OnButtonTiaoZhuanSkillUIClickEvent = OnButtonTiaoZhuanSkillUIClickEvent;
            m_aHotFixChuangGuanUILogic.OnChuangGuan_ButtonBackClickEvent = OnChuangGuan_ButtonBackClickEvent;
            m_aHotFixChuangGuanUILogic.m_aHotFixLobbyUILogic = this;

            m_aHotFixBaoxiangUILogic = new HotFixBaoxiangUILogic();
            m_aHotFixBaoxiangUILogic.Init();
            m_aHotFixBaoxiangUILogic.m_aHotFixLobbyUILogic = this;

            m_aHotFixChallengeUILogic = new HotFixChallengeUILogic();
            m_aHotFixChallengeUILogic.Init();
            m_aHotFixChallengeUILogic.m_aHotFixLobbyUILogic = this;
            //任务界面
            m_aHotFixTaskUILogic = new HotFixTaskUILogic();
            m_aHotFixTaskUILogic.Init();
            m_aHotFixTaskUILogic.CloseEvent = OnHotFixAllUICloseEvent;
            // The task screen's four jump events route to handlers below. The hero and skill
            // handlers check the task's requirement before choosing which screen to open.
            m_aHotFixTaskUILogic.TiaoZhuanHeroUIEvent = TiaoZhuanHeroUIEvent;
            m_aHotFixTaskUILogic.TiaoZhuanSkillUIEvent = TiaoZhuanSkillUIEvent;
            m_aHotFixTaskUILogic.TiaoZhuanChuangGuanUIEvent = TiaoZhuanChuangGuanUIEvent;
            m_aHotFixTaskUILogic.TiaoZhuanKaiBaoUIEvent = TiaoZhuanKaiBaoUIEvent;

            m_aHotFixWorldUILogic = new HotFixWorldUILogic();
            m_aHotFixWorldUILogic.Init();

            m_aHotFixBagUILogic = new HotFixBagUILogic();
            m_aHotFixBagUILogic.Init();
            
            aHotFixTempleUILogic = new HotFixTempleUILogic();
            aHotFixTempleUILogic.Init();
            
            
            //找到头像
            var aImageTouXiang = Find("hero_Image_touxiang").GetComponent<Image>();
            // The avatar sprite comes from the icon name of the currently selected hero, looked up
            // by its SN in the runtime hero data.
            var aHeroData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[Singleton<GameData>.Instance.SelectHeroSN];
            aImageTouXiang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aHeroData.m_aStrIcon);
            m_aImageTouXiang = aImageTouXiang;

            //找到经验条
            var aSliderJingYanTiao = Find("hero_Slider_jingyantiao").GetComponent<Slider>();
            // The float cast keeps the division from truncating with integer operands: 30 exp
            // against a level max of 120 gives a slider value of 0.25, not 0.
            var nValue = (float) Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nExp /
                         Singleton<GameRunTimeData>.Instance.GetDesignWordLvDataByLv(
                             Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv).nMaxExp;
            aSliderJingYanTiao.value = nValue;
            m_aSliderJingYanTiao = aSliderJingYanTiao;
            
            //经验条数值
            ajingyantiao_num = Find("jingyantiao_num").GetComponent<Text>();
            // With the same numbers the label reads "30/120". The level's max experience is looked
            // up again here rather than reused from the slider step.
            ajingyantiao_num.text = Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nExp.ToString()+"/"+ Singleton<GameRunTimeData>.Instance.GetDesignWordLvDataByLv(Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv).nMaxExp.ToString();

            var aTextZuanSHi = Find("zuanshi_Text_num").GetComponent<Text>();
            aTextZuanSHi.text = MyTools.GetNumString(Singleton<GameData>.Instance.DiamondNum);
            m_aTextZuanSHi = aTextZuanSHi;

            var aTextJinBi = Find("jinbi_Text_num").GetComponent<Text>();
            aTextJinBi.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);
            m_aTextJinBi = aTextJinBi;

            var aTextName = Find("hero_Text_name").GetComponent<Text>();
            // This name text is cached, but no text is assigned to it here or in RefreshLobbyUI.
            m_aTextName = aTextName;

            var aTextLv = Find("hero_Text_lv").GetComponent<Text>();
            aTextLv.text = Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv.ToString();
            m_aTextLV = aTextLv;

            //世界地图
            m_ahero_ButtonWorld = Find("hero_ButtonWorld").GetComponent<Button>();
            m_ahero_ButtonWorld.ButtonAddListener(Onhero_ButtonWorldClick);

            //钻石充钱
            m_aButtonChongQian = Find("zuanshi_Button_chongqian").GetComponent<Button>();

            m_aButtonChuangGuan = Find("chuangguan_Button").GetComponent<Button>();
            // Some buttons use onClick.AddListener directly and others use the ButtonAddListener
            // helper; both bind the handlers defined below.
            m_aButtonChuangGuan.onClick.AddListener(ChuangGuanButtonOnClick);
            //挑战BOSS
            var bossButton = Find("boss_Button").GetComponent<Button>();
            bossButton.ButtonAddListener(BossButtonOnClick);
            m_aButtonBOSS = bossButton;
            //大乱斗
            m_aButtonDaLuanDou = Find("daluandou_Button").GetComponent<Button>();
            m_aButtonDaLuanDou.ButtonAddListener(DaLuanDouButtonOnClick);
            m_aButtonDaQunJia = Find("daqunjia_Button").GetComponent<Button>();
            m_aButtonHuoDong = Find("huodong_Button").GetComponent<Button>();
            //漂流瓶
            m_aButtonPiaoLiuPing = Find("piaoliuping_Button").GetComponent<Button>();
            m_aButtonPiaoLiuPing.ButtonAddListener(OnButtonPiaoLiuPingClick);
            m_aButtonShop = Find("shop_Button").GetComponent<Button>();
            m_aButtonKaiBao = Find("kaibao_Button").GetComponent<Button>();
            m_aButtonKaiBao.onClick.AddListener(KaiBaoButtonOnClick);
            m_aButtonLanHuo = Find("lanhuo_Button").GetComponent<Button>();
            m_aButtonLanHuo.ButtonAddListener(OnButtonLanHuoClick);
            m_aButtonTiaoZhan = Find("tiaozhan_Button").GetComponent<Button>();
            m_aButtonTiaoZhan.onClick.AddListener(TiaoZhanButtonOnClick);
            //英雄
            m_aButtonHero = Find("hero_Button").GetComponent<Button>();
            m_aButtonHero.onClick.AddListener(OnButtonHeroClick);
            //技能
            m_aButtonSkill = Find("skill_Button").GetComponent<Button>();
            m_aButtonSkill.onClick.AddListener(SkillButtonOnClick);
            m_aButtonChengJiu = Find("chengjiu_Button").GetComponent<Button>();
            m_aButtonShenDian = Find("shendian_Button").GetComponent<Button>();
            m_aButtonShenDian.ButtonAddListener(OnButtonShenDianClick);
            
            //包裹
            m_aButtonBag = Find("bag_Button").GetComponent<Button>();
            m_aButtonBag.ButtonAddListener(OnButtonBagClick);
        }

        private void OnButtonShenDianClick()
        {
            // Opens the temple screen created in InitLoadSucceeObj.
            aHotFixTempleUILogic.Open();
        }

        private void OnChuangGuan_ButtonBackClickEvent()
        {
            // Reached from the stage screen's back button, which leads to the hero screen rather
            // than back to the lobby.
            m_aHotFixHeroUILogic.Open();
        }


        private void OnButtonTiaoZhuanSkillUIClickEvent()
        {
            // Reached from the stage screen's jump event, for example when a stage needs a
            // different skill loadout.
            m_aHotFixSkillUILogic.Open();
        }

        /// <summary>
        /// 背包按钮事件
        /// </summary>
        private void OnButtonBagClick()
        {
            m_aHotFixBagUILogic.Open();
        }

        /// <summary>
        /// 世界地图界面按钮事件
        /// </summary>
        private void Onhero_ButtonWorldClick()
        {
            m_aHotFixWorldUILogic.Open();
        }

        /// <summary>
        /// 任务界面跳转到开包界面
        /// </summary>
        private void TiaoZhuanKaiBaoUIEvent()
        {
            // The chest screen opens first, and the one-button message box is then shown over it
            // as a hint from the task.
            m_aHotFixBaoxiangUILogic.Open();
            Singleton<UIManager>.Instance.OpenMessageBoxOne("真要试试开包吗？");
        }

        /// <summary>
        /// 任务界面跳转到闯关界面
        /// </summary>
        private void TiaoZhuanChuangGuanUIEvent()
        {
            // Opens the stage screen with an encouragement message on top.
            m_aHotFixChuangGuanUILogic.Open();
            Singleton<UIManager>.Instance.OpenMessageBoxOne("还记得你的目标吧？祝你好运士兵先生！");
        }

        /// <summary>
        /// 任务界面跳转到技能界面
        /// </summary>
        /// <param name="aDesignTaskData"></param>
        private void TiaoZhuanSkillUIEvent(DesignTaskData aDesignTaskData)
        {
            // Each skill SN the task requires must be in the current selection. At the first
            // missing one, the player is sent to the skill screen with a hint and the method
            // returns. Example: required {3,7} with selection {3,5} stops at 7. The stage screen
            // opens only when all are present, including when the list is empty.
            for (var i = 0; i < aDesignTaskData.ltSkillSN.Count; i++)
            {
                if (Singleton<GameData>.Instance.GetCurSelectSkill().Contains(aDesignTaskData.ltSkillSN[i]) == false)
                {
                    m_aHotFixSkillUILogic.Open();
                    Singleton<UIManager>.Instance.OpenMessageBoxOne("刚你看到了要用哪个技能来着？不会要我帮你记吧?");
                    return;
                }
            }

            m_aHotFixChuangGuanUILogic.Open();
        }

        /// <summary>
        /// 任务界面跳转到英雄界面
        /// </summary>
        /// <param name="aDesignTaskData"></param>
        private void TiaoZhuanHeroUIEvent(DesignTaskData aDesignTaskData)
        {
            // If the selected hero already matches the task's hero, the player goes straight to
            // the stage screen. Otherwise the hero screen opens with a reminder. This reads
            // nSelectHeroSN from the save data, while the header uses the SelectHeroSN property.
            if (Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN == aDesignTaskData.nHeroSN)
            {
                m_aHotFixChuangGuanUILogic.Open();
                return;
            }

            m_aHotFixHeroUILogic.Open();
            Singleton<UIManager>.Instance.OpenMessageBoxOne("刚你看到了要用哪个英雄来着？不会要我帮你记吧?");
        }

        /// <summary>
        /// 蓝火按钮  进入任务界面
        /// </summary>
        private void OnButtonLanHuoClick()
        {
            m_aHotFixTaskUILogic.Open();
        }

        /// <summary>
        /// 漂流瓶按钮 进入漂流瓶界面
        /// </summary>
        private void OnButtonPiaoLiuPingClick()
        {
            m_aHotFixDriftingBottleUILogic.Open();
        }

        /// <summary>
        /// 关闭界面事件 刷新界面数据
        /// </summary>
        private void OnHotFixAllUICloseEvent()
        {
            // Shared by every sub-screen that reports closing, so one refresh covers changes made
            // in any of them.
            RefreshLobbyUI();
        }

        /// <summary>
        /// Repeats the header setup from InitLoadSucceeObj using the cached widgets, so it must not
        /// run before that method has assigned them.
        /// </summary>
        private void RefreshLobbyUI()
        {
            //找到经验条
            var nValue = (float) Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nExp /
                         Singleton<GameRunTimeData>.Instance.GetDesignWordLvDataByLv(
                             Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv).nMaxExp;
            m_aSliderJingYanTiao.value = nValue;
            ajingyantiao_num.text = Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nExp.ToString()+"/"+ Singleton<GameRunTimeData>.Instance.GetDesignWordLvDataByLv(Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv).nMaxExp.ToString();
            m_aTextLV.text = Singleton<GameData>.Instance.m_aSaveData.m_aWorldSaveData.nLv.ToString();
            m_aTextZuanSHi.text = MyTools.GetNumString(Singleton<GameData>.Instance.DiamondNum);
            m_aTextJinBi.text = MyTools.GetNumString(Singleton<GameData>.Instance.GoldNum);

            //找到头像
            var aHeroData = Singleton<GameRunTimeData>.Instance.m_aAllHeroData[Singleton<GameData>.Instance.SelectHeroSN];
            m_aImageTouXiang.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aHeroData.m_aStrIcon);
        }

        public override void Init()
        {
            base.Init();
            // Places the lobby on the HUD window level and resolves its prefab path from the
            // "hotfixlobbyui" key.
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_HUD;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixlobbyui");
        }

        /// <summary>
        /// 英雄按钮事件
        /// </summary>
        public void OnButtonHeroClick()
        {
            m_aHotFixHeroUILogic.Open();
        }

        /// <summary>
        /// 挑战按钮点击事件
        /// </summary>
        public void TiaoZhanButtonOnClick()
        {
            m_aHotFixChallengeUILogic.Open();
        }

        /// <summary>
        /// 开包按钮点击事件
        /// </summary>
        public void KaiBaoButtonOnClick()
        {
            m_aHotFixBaoxiangUILogic.Open();
        }

        /// <summary>
        /// 闯关界面按钮事件
        /// </summary>
        public void ChuangGuanButtonOnClick()
        {
            // When unfinished battle data exists, the player is offered a resume instead of the
            // stage screen, and the screen is not opened.
            if (PublicConst.bHasRunTimeData)
            {
                OpenRunTimeDataMsg();
                return;
            }

            m_aHotFixChuangGuanUILogic.Open();
        }

        /// <summary>
        /// 技能按钮点击事件
        /// </summary>
        public void SkillButtonOnClick()
        {
            m_aHotFixSkillUILogic.Open();
        }

        /// <summary>
        /// BOSS挑战按钮点击事件
        /// </summary>
        public void BossButtonOnClick()
        {
            if (PublicConst.bHasRunTimeData)
            {
                OpenRunTimeDataMsg();
                return;
            }

            // Find returns the first scene in the wujing list whose type is the boss type. The
            // scene, its type and index 0 are set before StartGameEvent because InitCopeSkill
            // reads m_eCurSceneType to pick the skill layout.
            PublicConst.m_aCurCopeScene =
                Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aScene =>
                    aScene.m_eCopeSceneType == T_CopeSceneType.DesignScene_Boss);
            PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
            PublicConst.m_nCurCopeSceneIndex = 0;
            StartGameEvent();
        }

        /// <summary>
        /// 大乱斗按钮点击事件
        /// </summary>
        public void DaLuanDouButtonOnClick()
        {
            if (PublicConst.bHasRunTimeData)
            {
                OpenRunTimeDataMsg();
                return;
            }

            // Same sequence as the boss button, using the brawl scene type. InitCopeSkill then
            // gives four empty skill slots for this mode.
            PublicConst.m_aCurCopeScene =
                Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aScene =>
                    aScene.m_eCopeSceneType == T_CopeSceneType.DesignScene_DaLuanDou);
            PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
            PublicConst.m_nCurCopeSceneIndex = 0;
            StartGameEvent();
        }

        protected override void AddListener()
        {
            base.AddListener();
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            // Removes the three red-point callbacks that OnUIOpen registered, so the RedManager
            // stops calling these handlers.
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack(RedConstant.redTask);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack(RedConstant.redSkill);
            HotFixSingleton<RedManager>.Instance.RemoveRedPointNodeCallBack(RedConstant.redHero);
        }

        /// <summary>
        /// Rebuilds the task badge on the blue-fire button from scratch on every count change. The
        /// old badge is destroyed first, and a new one is created only for a nonzero count: a count
        /// of 3 shows "3", and a count of 0 leaves no badge.
        /// </summary>
        private void RedTaskFunc(RedPointNode obj)
        {
            Debug.Log("RedTaskFunc测试 " + obj.pointNum);
            if (aHotFixCommonRedPointItem_Task != null)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aHotFixCommonRedPointItem_Task.m_aObj);
                aHotFixCommonRedPointItem_Task = null;
            }

            if (obj.pointNum != 0)
            {
                // The badge prefab is loaded as a child of the button. Local position and scale
                // are reset so it sits at the parent's origin at unit size, whatever transform the
                // prefab carried. This parent is found by name each time, while the other two
                // handlers use cached button transforms.
                var aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(strRedPointItemPath,
                    Find("lanhuo_Button"));
                aObj.transform.localPosition = Vector3.zero;
                aObj.transform.localScale = Vector3.one;
                aHotFixCommonRedPointItem_Task = new HotFixCommonRedPointItem(aObj.transform);
                aHotFixCommonRedPointItem_Task.SetData(obj.pointNum.ToString(), true);
            }
        }

        /// <summary>
        /// Same rebuild-on-change pattern as RedTaskFunc, attached under the skill button.
        /// </summary>
        private void RedSkillFunc(RedPointNode obj)
        {
            if (aHotFixCommonRedPointItem_Skill != null)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aHotFixCommonRedPointItem_Skill.m_aObj);
                aHotFixCommonRedPointItem_Skill = null;
            }

            if (obj.pointNum != 0)
            {
                var aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(strRedPointItemPath,
                    m_aButtonSkill.transform);
                aObj.transform.localPosition = Vector3.zero;
                aObj.transform.localScale = Vector3.one;
                aHotFixCommonRedPointItem_Skill = new HotFixCommonRedPointItem(aObj.transform);
                aHotFixCommonRedPointItem_Skill.SetData(obj.pointNum.ToString(), true);
            }
        }

        /// <summary>
        /// Same rebuild-on-change pattern, attached under the hero button.
        /// </summary>
        private void RedHeroFunc(RedPointNode obj)
        {
            Debug.Log("RedHeroFunc " + obj.pointNum);
            if (aHotFixCommonRedPointItem_Hero != null)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aHotFixCommonRedPointItem_Hero.m_aObj);
                aHotFixCommonRedPointItem_Hero = null;
            }

            if (obj.pointNum != 0)
            {
                var aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(strRedPointItemPath,
                    m_aButtonHero.transform);
                aObj.transform.localPosition = Vector3.zero;
                aObj.transform.localScale = Vector3.one;
                aHotFixCommonRedPointItem_Hero = new HotFixCommonRedPointItem(aObj.transform);
                aHotFixCommonRedPointItem_Hero.SetData(obj.pointNum.ToString(), true);
            }
        }

        public override void Close()
        {
            base.Close();
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            // Callbacks are set before InitRedSystem runs, so counts published during its
            // initialization can reach the badge handlers. Each open also runs the temple unlock
            // check.
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack(RedConstant.redTask, RedTaskFunc);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack(RedConstant.redSkill, RedSkillFunc);
            HotFixSingleton<RedManager>.Instance.SetRedPointNodeCallBack(RedConstant.redHero, RedHeroFunc);
            HotFixSingleton<RedManager>.Instance.InitRedSystem();
            Singleton<TempleManager>.Instance.CheckAndUnlockAllCanUnlockTemple();
        }


        public override void Open()
        {
            base.Open();
        }

        /// <summary>
        /// Releases the base first, then any of the five sub-screens it covers that were created.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (m_aHotFixSkillUILogic != null)
            {
                m_aHotFixSkillUILogic.Release();
            }

            if (m_aHotFixChallengeUILogic != null)
            {
                m_aHotFixChallengeUILogic.Release();
            }

            if (m_aHotFixBaoxiangUILogic != null)
            {
                m_aHotFixBaoxiangUILogic.Release();
            }

            if (m_aHotFixChuangGuanUILogic != null)
            {
                m_aHotFixChuangGuanUILogic.Release();
            }

            if (m_aHotFixDriftingBottleUILogic != null)
            {
                m_aHotFixDriftingBottleUILogic.Release();
            }
        }

        /// <summary>
        /// 开始游戏事件
        /// </summary>
        public void StartGameEvent()
        {
            // The skill list is prepared before the start command is triggered, so it reflects the
            // scene fields set by the calling button or by the resume dialog.
            MyLog.Log("StartGameEvent");
            //选择玩家技能
            InitSelectSkill();
            //触发指挥
            Cmd_StartGame cmd = new Cmd_StartGame();
            HotFixSingleton<HotFixCommandManager>.Instance.VTriggerCommand(cmd);
        }

        /// <summary>
        /// 初始化选择的技能
        /// </summary>
        public void InitSelectSkill()
        {
            // Resolves each selected skill SN to its runtime skill data. With no selection, four
            // null entries stand for empty slots. InitCopeSkill can then override the list by
            // scene type or challenge factor before it is appended to SelectPlayerSkill.
            List<SkillData> lt = new List<SkillData>();
            //将选择的技能SN找到对应的技能加入到列表
            if (Singleton<GameData>.Instance.GetCurSelectSkill().Count > 0)
            {
                for (var i = 0; i < Singleton<GameData>.Instance.GetCurSelectSkill().Count; i++)
                {
                    var aSkillData =
                        Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(Singleton<GameData>.Instance
                            .GetCurSelectSkill()[i]);
                    lt.Add(aSkillData);
                }
            }
            else
            {
                //如果玩家没选择技能，则加入空的技能位
                for (var i = 0; i < 4; i++)
                {
                    lt.Add(null);
                }
            }

            Singleton<GameRunTimeData>.Instance.SetSelectPlayerSkill();
            Singleton<GameRunTimeData>.Instance.SelectPlayerSkill.AddRange(InitCopeSkill(lt));
        }
        /// <summary>
        /// Mutates and returns the same list. Brawl and JiFengBoss scenes get four empty slots. The
        /// boss scene gets the GouFeiSkillSN skill in slot one plus three empty slots, so a
        /// selection of [5,9] becomes [GouFei, null, null, null]. A challenge SelectSkill factor is
        /// checked last, so it overrides all of these.
        /// </summary>
        private List<SkillData> InitCopeSkill(List<SkillData> lt)
        {
            
            if (PublicConst.m_eCurSceneType == T_CopeSceneType.DesignScene_DaLuanDou ||
                PublicConst.m_eCurSceneType == T_CopeSceneType.DesignScene_JiFengBoss)
            {
                lt.Clear();
                lt.Add(null);
                lt.Add(null);
                lt.Add(null);
                lt.Add(null);
            }else if (PublicConst.m_eCurSceneType == T_CopeSceneType.DesignScene_Boss)
            {
                lt.Clear();
                var aDesignSkillData =  Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.DesignSkillData, PublicConst.GouFeiSkillSN);
                lt.Add(aDesignSkillData);
                lt.Add(null);
                lt.Add(null);
                lt.Add(null);
            }

            if (Singleton<ChallengeDataManager>.Instance.HasFactorDataTypeKey(T_FactorDataType.SelectSkill))
            {
                var aCurFactorData = Singleton<ChallengeDataManager>.Instance.GetCurFactorData(T_FactorDataType.SelectSkill);
                // Only a factor list of exactly four SNs replaces the skills. With any other
                // count, the list from the steps above is kept.
                if (aCurFactorData != null && aCurFactorData.ltSN.Count == 4)
                {
                    lt.Clear();
                    foreach (var nSkillSN in aCurFactorData.ltSN)
                    {
                        var aMainSkillData = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<SkillData>(T_DesignData.DesignSkillData, nSkillSN);
                        lt.Add(aMainSkillData);
                    }
                }
            }
            
            
            return lt;
        }

        /// <summary>
        /// 打开继续运行数据
        /// </summary>
        void OpenRunTimeDataMsg()
        {
            // On confirmation, the scene is found by the SN saved with the unfinished battle. Its
            // type is set, and the saved scene index is restored instead of 0, so play resumes
            // where it stopped before StartGameEvent runs.
            Singleton<UIManager>.Instance.OpenMessageBoxTwo("继续上次战斗", () =>
            {
                PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(
                    aScene => aScene.m_nSN == Singleton<GameData>.Instance.m_aSaveRunTimeData.m_nSceneSN);
                PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
                PublicConst.m_nCurCopeSceneIndex = Singleton<GameData>.Instance.m_aSaveRunTimeData.m_nCurCopeSceneIndex;

                StartGameEvent();
            });
        }

        /// <summary>
        /// Prefab loaded for every red-point badge that the three handlers create.
        /// </summary>
        private string strRedPointItemPath =
            "Assets/Art/pgbundle/UI/package_hotfix_common/Common_RedPoint_Item.prefab";
    }
}
