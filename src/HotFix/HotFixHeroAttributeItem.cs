/*
 * Shows one hero stat as a localized name and a value. SetData caches the design data and the
 * hero's level, reads the stat's base value, adds talent bonuses through HeroUpAtt and writes the
 * text. Attack speed, energy recovery, crit and crit damage are shown multiplied by 100 with a
 * percent sign; the others are shown as plain numbers. HeroUpAtt reads the cached fields, so it
 * must run after SetData assigns them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HotFix;

namespace HotFix
{
    /// <summary>
    /// 英雄数据UI
    /// </summary>
    public class HotFixHeroAttributeItem : HotFixUICom
    {
        /// <summary>
        /// 名称
        /// </summary>
        public Text m_aDetails_Name;
        /// <summary>
        /// 值
        /// </summary>
        public Text m_aDetails_Value;

        /// <summary>
        /// Holds the last computed value of each stat. SetData overwrites only the stat for its
        /// type, from its design value.
        /// </summary>
        float shengming;
        float gongji;
        float baoji;
        float baoshang;
        float gongsu;
        float yisu;
        float nengliang;
        float huineng;

        /// <summary>
        /// Cached by SetData for HeroUpAtt to read the talent list.
        /// </summary>
        DesignPlayerPawnData aDesignPlayerPawnData;

        /// <summary>
        /// The hero's saved level; HeroUpAtt sums talent entries at indices 0 to lv−1.
        /// </summary>
        int lv;

        /// <summary>
        /// Forwards the transform to the base component.
        /// </summary>
        public HotFixHeroAttributeItem(Transform aTrans) : base(aTrans)
        {
        }

        /// <summary>
        /// 加载成功之后的初始化
        /// </summary>
        protected override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();

            m_aDetails_Name = Find("Details_Name").GetComponent<Text>();
            m_aDetails_Value = Find("Details_Value").GetComponent<Text>();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="type">Type.</param>
        public void SetData(T_BaseCharacterAttribute type,DesignPlayerPawnData aDesignPlayerPawnData)
        {
            this.aDesignPlayerPawnData = aDesignPlayerPawnData;
            // GetHeroBySN's result is dereferenced directly, so the hero must exist in save data.
            lv = GameData.Instance.GetHeroBySN(aDesignPlayerPawnData.m_nSN).nLv;

            // Types not listed here leave both texts unchanged.
            switch (type)
            {
                case T_BaseCharacterAttribute.BCA_MoveSpeed://移速
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_YiSu");

                    yisu = aDesignPlayerPawnData.m_nMoveSpeed;
                    yisu = HeroUpAtt(T_BaseCharacterAttribute.BCA_MoveSpeed, yisu);

                    m_aDetails_Value.text = yisu.ToString();
                    break;
                case T_BaseCharacterAttribute.BCA_AttackSpeed://攻速
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_GongSu");

                    gongsu = aDesignPlayerPawnData.m_nAttackSpeed;
                    gongsu = HeroUpAtt(T_BaseCharacterAttribute.BCA_AttackSpeed, gongsu);

                    // Stored as a fraction and shown as percent, e.g. 1.2 becomes "120%".
                    m_aDetails_Value.text = (gongsu * 100) + "%";
                    break;
                case T_BaseCharacterAttribute.BCA_DamageValue:
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_Gongji");

                    gongji = aDesignPlayerPawnData.m_nMaxAttack;
                    gongji = HeroUpAtt(T_BaseCharacterAttribute.BCA_DamageValue, gongji);
                    m_aDetails_Value.text = gongji.ToString();
                    break;
                case T_BaseCharacterAttribute.BCA_Hp:
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_ShengMing");

                    shengming = aDesignPlayerPawnData.m_nMaxHp;
                    shengming = HeroUpAtt(T_BaseCharacterAttribute.BCA_Hp, shengming);

                    m_aDetails_Value.text = shengming.ToString();
                    break;
                case T_BaseCharacterAttribute.BCA_MaxMp://能量
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_NengLiang");

                    nengliang = aDesignPlayerPawnData.m_nMaxMp;
                    nengliang = HeroUpAtt(T_BaseCharacterAttribute.BCA_MaxMp, nengliang);

                    m_aDetails_Value.text = nengliang.ToString();
                    break;
                case T_BaseCharacterAttribute.BCA_RecoverMp://回能
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_HuiNeng");

                    huineng = aDesignPlayerPawnData.m_nRevertMp;
                    huineng = HeroUpAtt(T_BaseCharacterAttribute.BCA_RecoverMp, huineng);

                    m_aDetails_Value.text = (huineng * 100) + "%";
                    break;
                case T_BaseCharacterAttribute.BCA_Crit://暴击
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_BaoJi");

                    baoji = aDesignPlayerPawnData.m_nCrit;
                    baoji = HeroUpAtt(T_BaseCharacterAttribute.BCA_Crit, baoji);

                    m_aDetails_Value.text = (baoji * 100) + "%";
                    break;
                case T_BaseCharacterAttribute.BCA_CritValue://暴伤
                    m_aDetails_Name.text = Localization.Get("IDS_HeroAtt_BaoShang");

                    baoshang = aDesignPlayerPawnData.m_nCritValue;
                    baoshang = HeroUpAtt(T_BaseCharacterAttribute.BCA_CritValue, baoshang);

                    m_aDetails_Value.text = (baoshang * 100) + "%";
                    break;
            }
        }
        
        /// <summary>
        /// 英雄属性升级
        /// </summary>
        /// <returns>The up att.</returns>
        private float HeroUpAtt(T_BaseCharacterAttribute type,float fValue)
        {
            // Without a talent list the base value is returned unchanged.
            if (aDesignPlayerPawnData.ltHeroTalentData == null)
            {
                return fValue;
            }
            // Level lv adds the bonuses of talent entries 0..lv−1, so the list needs at least lv
            // entries; e.g. lv 2 with +5 HP in each entry turns base 100 into 110.
            for (int i = 0;i < lv;i++)
            {
                foreach (KeyValue item in aDesignPlayerPawnData.ltHeroTalentData[i].ltAttribute)
                {
                    // Null entries are skipped through ?., and the key is compared with the enum's
                    // integer value.
                    if (item?.m_nKey == (int)type)
                    {
                        // Matching bonuses are added, never multiplied, so several entries for one
                        // stat stack.
                        fValue += item.m_nValue;
                    }
                }
            }
            return fValue;
        }
    }
}
