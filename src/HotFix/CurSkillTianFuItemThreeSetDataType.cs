/*
 * Four screen-type states, Zero through Three, each fixed to the values 0 to 3.
 */
namespace HotFix
{
    /// <summary>
    /// 当前技能界面类型
    /// </summary>
    public enum CurSkillTianFuItemThreeSetDataType
    {
        Zero=0,
        One = 1,
        Two = 2,
        Three = 3
    }
}
