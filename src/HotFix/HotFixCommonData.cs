/*
 * Command contract for the hot-fix layer: a command object reports its kind through
 * VGetCommandType, a listener is any method taking one such object, and HotFixCommandType gives
 * each kind a fixed number, with -1 meaning no command.
 */
using UnityEngine;

namespace HotFix
{
    public interface HotFixIEngineCommandData
    {
        HotFixCommandType VGetCommandType();
    }

    public delegate void HotFixCommandListenerDeleagate(HotFixIEngineCommandData cmd);

    public enum HotFixCommandType
    {
        /// <summary>
        /// 空命令
        /// </summary>
        CmdType_Unknow = -1,
        CmdType_Test = 0,//测试
        CmdType_DebugLog = 1,//打印
        CmdType_StartGame = 2,//开始游戏
        CmdType_OpenSound = 3,//修改音效大小
        CmdType_OpenBG = 4,//开启背景音乐
        CmdType_ChangerSelectHero = 5,//修改选中的英雄
        CmdType_OpenCommoneReward = 6,//通用奖励界面打开
        CmdType_RefreshSkillOrPet = 7,//刷新技能和宠物
        CmdType_NetLogin = 8,//游戏进入网络登录
        CmdType_DriftingBottle = 9,//漂流瓶界面
        CmdType_RequestDriftingBottle = 10,//漂流瓶界面
    }
}
