/*
 * Drives one entry of a skill-type filter. InitLoadSucceeObj finds the icon toggle, name text and
 * background, and SetData fills the icon and name and records the T_Random_SkillType. Each toggle
 * change is forwarded with the item itself, so a listener can read m_eType.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HotFix
{
    /// <summary>
    /// 技能信息用于筛选技能池
    /// </summary>
    public class HotFixSkillToggleItem : HotFixUICom
    {
        public System.Action<HotFixSkillToggleItem, bool> OnToggle_IconToggleValueChangedEvent;//技能类型选择
        public Image m_aToggle_Icon;
        public Toggle m_aToggle_IconToggle;

        public Text m_aToggle_name;

        public T_Random_SkillType m_eType;

        public GameObject m_aToggle_BG;

        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aToggle_Icon = Find("Toggle_Icon").GetComponent<Image>();
            m_aToggle_IconToggle = Find("Toggle_Icon").GetComponent<Toggle>();
            // The Image and the Toggle come from the same child, Toggle_Icon, so the sprite set in
            // SetData sits on the clickable toggle.
            HotFixTools.ToggleAddlistener(m_aToggle_IconToggle, OnToggle_IconToggleValueChanged);

            m_aToggle_name = Find("Toggle_name").GetComponent<Text>();

            m_aToggle_BG = Find("Toggle_BG").gameObject;
        }

        public void SetData(string IconPath, string name, T_Random_SkillType type)
        {
            m_eType = type;
            m_aToggle_Icon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(IconPath);
            m_aToggle_name.text = name;
        }

        void OnToggle_IconToggleValueChanged(bool arg0)
        {
            OnToggle_IconToggleValueChangedEvent?.Invoke(this, arg0);
        }

        public HotFixSkillToggleItem(Transform aTrans) : base(aTrans)
        {
        }
    }
}
