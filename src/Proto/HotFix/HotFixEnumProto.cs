/*
 * Wider message id set. It keeps the login ids 1 to 8 and 50, adds login request 103 and response
 * 152, and in place of single update ids it has add and remove pairs: items at 51 and 52, skills
 * or talents at 53 and 54. HotFixMax is 100000 here.
 */
namespace Proto.HotFix
{
    public enum HotFixEnumProto
    {
        None = 0,
        ReqPlayerLogin = 103,//玩家登录请求
        ResPlayerLogin = 152,//玩家登录响应
        HotFixMax = 100000,
        PlayerLoginC2S = 1,     //玩家登陆账号C2S
        PlayerLoginS2C = 2,     //玩家登陆账号S2C    
        PlayerLogoutC2S = 3,    //玩家退出账号C2S
        PlayerLogoutS2C = 4,    //玩家退出搜账号S2C
        PlayerLoginInitSkillS2C = 5,        //玩家登陆初始化技能
        PlayerLoginInitHeroS2C = 6,          //玩家登陆初始化英雄
        PlayerLoginInitItemS2C = 7,         //玩家登陆初始化道具
        PlayerLoginInitChuanguanS2C = 8,    //玩家登陆初始化闯关信息
        PlayerLoginInitFinishS2C = 50,      //玩家登陆初始化完成

        #region 玩家道具
        AddItemS2C = 51,                    //玩家增加道具S2C
        SubItemS2C = 52,                    //玩家扣除道具S2C
        #endregion

        #region 玩家技能
        AddSkillS2C = 53,                    //玩家增加技能/天赋S2C
        SubSkillS2C = 54,                    //玩家删除技能/天赋S2C
        #endregion
    }
}
