/*
 * Lifecycle base for hot-fix windows. A subclass's Init sets UI_PATH and m_eLevel, and the first
 * Open instantiates the prefab, parents it under its level container, binds children in
 * InitLoadSucceeObj and then runs OnUIOpen. Later opens reuse the cached object and move it to the
 * front of its level. Open registers the window with HotFixUIManager and Close unregisters it,
 * removes listeners, cancels delayed events and parks the object under a hidden parent; Release
 * also destroys the object.
 */
using UnityEngine;

namespace HotFix
{
    public abstract class HotFixUIBase : HotFixBase
    {
        private bool m_bOpen;

        public bool bOpen
        {
            get { return m_bOpen; }
            protected set { m_bOpen = value; }
        }

        protected string UI_PATH;
        /// <summary>
        /// Set by InitLoadSucceeObj once an instance exists; Open reads it to choose between
        /// loading the prefab and reusing the object.
        /// </summary>
        protected bool bLoadObj;
        protected GameObject m_aUIObj;

        protected GameObject m_UIObj
        {
            get { return m_aUIObj; }
            set { m_aUIObj = value; }
        }

        public bool IsInit;

        protected HotFixE_UIWindow_Level m_eLevel;
        protected bool m_bHasSubUI;

        public HotFixE_UIWindow_Level GetUIWindowLevel
        {
            get { return m_eLevel; }
        }

        public bool GetHasSubUI
        {
            get { return m_bHasSubUI; }
        }

        /// <summary>
        /// Subclasses call this first and then set UI_PATH and m_eLevel, which Open and
        /// LoadResource read.
        /// </summary>
        public virtual void Init()
        {
            IsInit = true;
        }

        public override void Release()
        {
            base.Release();
            // Close runs before the object is destroyed, so the window has already left the
            // manager's list.
            Close();
            if (null != m_UIObj)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(m_UIObj.transform);
                m_UIObj = null;
            }
        }

        public virtual void OnUIOpen()
        {
        }

        public virtual void InitLoadSucceeObj()
        {
            // With no object, bLoadObj stays false and the next Open loads the prefab again.
            if (m_UIObj == null)
                return;

            bLoadObj = true;
        }

        protected virtual void AddListener()
        {
        }

        protected virtual void RemoveListener()
        {
        }

        public virtual void Open()
        {
            // A repeated Open while open returns here, so AddListener and AddUI run once per open.
            if (bOpen)
                return;

            bOpen = true;
            m_bHasSubUI = false;
            AddListener();
            if (!bLoadObj)
            {
                LoadResource();
            }
            else
            {
                m_UIObj.transform.SetParent(HotFixSingleton<HotFixUIManager>.Instance.GetUILevelParent(m_eLevel), false);
                // Moving to the last sibling draws this window above the others under the same
                // level container.
                m_UIObj.transform.SetAsLastSibling();
                OnUIOpen();
            }

            // AddUI appends without checking, so the open guard above is what keeps one entry per
            // open window.
            HotFixSingleton<HotFixUIManager>.Instance.AddUI(this);
        }

        private void LoadResource()
        {
            // The order matters: the object is parented and reset before InitLoadSucceeObj
            // searches its children, and OnUIOpen runs only after those fields are bound.
            m_UIObj = Singleton<ResouceLoadManager>.Instance.LoadObj(UI_PATH, null);
            m_UIObj.transform.SetParent(HotFixSingleton<HotFixUIManager>.Instance.GetUILevelParent(m_eLevel), false);
            m_UIObj.transform.localPosition = Vector3.zero;
            m_UIObj.transform.localScale = Vector3.one;
            InitLoadSucceeObj();
            OnUIOpen();
        }

        public virtual void Close()
        {
            // There is no open check, so Close also runs on a closed window; RemoveUI then finds
            // nothing to remove.
            bOpen = false;
            m_bHasSubUI = false;
            HotFixSingleton<HotFixUIManager>.Instance.RemoveUI(this);
            RemoveListener();

            DelAllDelayTimeEvent();

            if (null != m_UIObj)
            {
                // The object is kept rather than destroyed, so the next Open reuses it; it goes
                // under UIManager's hide parent, not HotFixUIManager's.
                m_UIObj.transform.SetParent(Singleton<UIManager>.Instance.m_aHideParent, false);
            }
        }

        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
        }

        /// <summary>
        /// Only toggles the active state; bOpen and the manager's list are unchanged.
        /// </summary>
        public virtual void Show(bool show)
        {
            if (null != m_UIObj)
            {
                m_UIObj.SetActive(show);
            }
        }

        /// <summary>
        /// Returns null before the prefab is loaded; otherwise it searches by name from the window
        /// root, or from the given transform when one is passed.
        /// </summary>
        public Transform Find(string strName, Transform aTransform = null)
        {
            if (null == m_aUIObj)
                return null;
            if (aTransform == null)
            {
                aTransform = m_aUIObj.transform;
            }
            return MyTools.FindChildByName(aTransform, strName);
        }

    }
}
