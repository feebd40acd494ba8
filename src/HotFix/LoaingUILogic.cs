/*
 * Loading screen at the Loading level, its prefab path found under the key "loading". Open and
 * Close keep PublicConst.bShowLoading in step with the window, and Close also destroys any sprite
 * animation object. Each open resets the tips text, background sprite, timer and progress bar, and
 * every tick fills the bar by elapsed time over fAllTime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class LoaingUILogic : HotFixUIBase
    {
        public Slider m_Slider;      
        public Text m_aTips;
        public Image m_BG;        
        public float fTime;
        /// <summary>
        /// Seconds the bar takes to fill: with 1, fTime 0.25 gives a value of 0.25, and the bar is
        /// full from one second on.
        /// </summary>
        public float fAllTime = 1;

        private GameObject m_aCurSpriteAni;
        public RectTransform m_aCurSpriteAniParent;
        public RectTransform m_aFill;
        /// <summary>
        /// Half of FillArea's width, computed once after the prefab loads.
        /// </summary>
        private float fX;

        public List<Sprite> ltSprite = new List<Sprite>();
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Loading;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("loading");
        }

        public override void Open()
        {
            base.Open();
            // Set after base.Open, so on the first open the flag is still false while LoadResource
            // runs OnUIOpen.
            PublicConst.bShowLoading = true;
        }

        public override void Close()
        {
            base.Close();
            if (null != m_aCurSpriteAni)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_aCurSpriteAni.transform);
                m_aCurSpriteAni = null;
            }

            PublicConst.bShowLoading = false;
        }

        protected override void AddListener()
        {
            base.AddListener();
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            m_aTips.text = Singleton<GameRunTimeData>.Instance.GetTips();
            m_BG.sprite = Singleton<ResouceLoadManager>.Instance.LoadNoInstance<Sprite>("Art/pgbundle/package_loading1/loading2.jpg");
            fTime = 0;
            m_Slider.value = 0;
            if (null != m_aCurSpriteAni)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_aCurSpriteAni.transform);
                m_aCurSpriteAni = null;
            }
        }

        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            // Advances by Unity's Time.deltaTime rather than the deltaTime argument.
            fTime += Time.deltaTime;
            float fv1 = fTime / fAllTime;
            // The ratio is clamped to 0..1, so the slider stops at full however long the screen
            // stays open.
            fv1 = Mathf.Clamp(fv1, 0f, 1f);
            MyTools.Lerp(-fX, fX, fv1);
            m_Slider.value = Mathf.Clamp(fv1, 0f, 1f);
        }

        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_Slider = Find("Slider").GetComponent<Slider>();
            m_aTips =Find("Text").GetComponent<Text>();
            // The background is the Image on the prefab's root object itself, not on a child.
            m_BG = m_aUIObj.transform.GetComponent<Image>();
            m_aCurSpriteAniParent = Find("SpriteAniParent").GetComponent<RectTransform>();
            m_aFill = Find("FillArea").GetComponent<RectTransform>();
            fX = m_aFill.rect.size.x / 2;
        }
    }
}
