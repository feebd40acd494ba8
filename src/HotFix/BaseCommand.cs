/*
 * Command payload classes for the hot-fix command system. Each class overrides VGetCommandType,
 * and HotFixCommandManager uses the returned HotFixCommandType as the key to find the listeners
 * for a command. The public fields carry the data those listeners read. A listener gets the base
 * HotFixIEngineCommandData and casts it back to the concrete class that matches the type it
 * registered for.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace HotFix
{
    public class HotFixBaseCommandData : HotFixIEngineCommandData
    {
        /// <summary>
        /// The base class returns CmdType_Unknow, so a subclass that does not override this method
        /// is delivered only to listeners registered for CmdType_Unknow.
        /// </summary>
        public virtual HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_Unknow;
        }
    }

    public class Test_1 : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_DebugLog;
        }

        /// <summary>
        /// Carried by the CmdType_DebugLog command; its default is 0 when the sender does not set
        /// it.
        /// </summary>
        public int test_1 = 0;
    }
    public class Cmd_RefreshSkillOrPet : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_RefreshSkillOrPet;
        }
    }
    
    public class Cmd_OpenCommoneReward : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_OpenCommoneReward;
        }

        /// <summary>
        /// Starts as an empty list, so a listener can iterate it without a null check even when the
        /// sender adds no rewards.
        /// </summary>
        public List<CommoneItemData> lt = new List<CommoneItemData>();
    }
    public class Cmd_ChangerSelectHero : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_ChangerSelectHero;
        }
        /// <summary>
        /// Defaults to 0 when the sender does not assign it.
        /// </summary>
        public int nSN = 0;

    }
    public class Cmd_OpenBG : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_OpenBG;
        }
        /// <summary>
        /// Has no initializer, so an unset command carries false.
        /// </summary>
        public bool bOpen;
        /// <summary>
        ///改变背景音乐后立刻保存为选中的背景音乐
        ///此属性是适应于代码统一握入背景音乐，例如开关游戏，从主界面从场景还回来时
        /// </summary>
        public bool bchangeSave = true;
    }
    public class Cmd_OpenSound : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_OpenSound;
        }
        public bool bOpen;
    }
    public class Cmd_TestData : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_Test;
        }
        public int n;
        public float f;
        public string ss;
    }
    public class Cmd_StartGame : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_StartGame;
        }
    }

    public class Cmd_GetDriftingBottleRewardTest : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_DriftingBottle;
        }

        /// <summary>
        /// Default 0 when unset; only the command type differs from
        /// Cmd_RequestDriftingBottleRewardTest.
        /// </summary>
        public int uniqueID;
    }

    public class Cmd_RequestDriftingBottleRewardTest : HotFixBaseCommandData
    {
        public override HotFixCommandType VGetCommandType()
        {
            return HotFixCommandType.CmdType_RequestDriftingBottle;
        }

        public int uniqueID;
        public int nRe;
    }




}
