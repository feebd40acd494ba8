/*
 * Message ids for login and update traffic, C2S for requests and S2C for replies. Every member has
 * an explicit value, so HotFixMax's place in the list does not shift the others.
 */
namespace Proto.HotFix
{
	public enum HotFixCmdEnum
	{
		None = 0,

		HotFixMax = 20000,
        PlayerLoginC2S = 1,     //玩家登陆账号C2S
        PlayerLoginS2C = 2,     //玩家登陆账号S2C
        PlayerLogoutC2S = 3,    //玩家退出账号C2S
        PlayerLogoutS2C = 4,    //玩家退出搜账号S2C
        PlayerLoginInitSkillS2C = 5,        //玩家登陆初始化技能
        PlayerLoginInitHeroS2C = 6,          //玩家登陆初始化英雄
        PlayerLoginInitItemS2C = 7,         //玩家登陆初始化道具
        PlayerLoginInitChuanGuanS2C = 8,    //玩家登陆初始化闯关信息
        PlayerLoginInitFinishS2C = 50,      //玩家登陆初始化完成

        ItemUpdateS2C = 51,      //道具更新
        SkillUpdateS2C = 53,      //技能更新
	}

}
