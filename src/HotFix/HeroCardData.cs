/*
 * Holds one hero card's nSN and two flags; bUnLock starts false.
 */
namespace HotFix
{
    /// <summary>
    /// 角色卡数据
    /// </summary>
    public class HeroCardData
    {
        public int nSN;
        public bool bUnLock = false;
        public bool bEmpty;
    }
}
