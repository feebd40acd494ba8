/*
 * Wraps one talent row: InitLoadSucceeObj finds its name Text and SetData writes the given string
 * into it as-is, so SetData must come after loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HotFix;

namespace HotFix
{
    /// <summary>
    /// 英雄天赋item
    /// </summary>
    public class HotFixHeroTalentItem : HotFixUICom
    {
        /// <summary>
        /// 属性
        /// </summary>
        public Text m_aTalent_GameObject_Name;

        /// <summary>
        /// Forwards the transform to the base component.
        /// </summary>
        public HotFixHeroTalentItem(Transform aTrans) : base(aTrans)
        {
        }

        /// <summary>
        /// 加载成功之后的初始化
        /// </summary>
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aTalent_GameObject_Name = Find("Talent_GameObject_Name").GetComponent<Text>();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="name">Name.</param>
        public void SetData(string name)
        {
            m_aTalent_GameObject_Name.text = name;
        }
    }
}
