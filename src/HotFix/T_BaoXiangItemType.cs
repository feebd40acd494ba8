/*
 * Item kinds: none, skill talent or hero, numbered 0, 1 and 2.
 */
namespace HotFix
{
    public enum T_BaoXiangItemType
    {
        E_None = 0,
        E_SkillTalent,
        E_Hero,
    }
}
