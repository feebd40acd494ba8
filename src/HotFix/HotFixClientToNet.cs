/*
 * Answers two command types raised through the command manager, and both handlers put off their
 * work through the inherited delay-event call with a delay value of 0.5. The drifting-bottle path
 * then finds the saved bottle whose unique number matches the incoming command. It maps that
 * bottle's item to a reward number through design data and queues a reward request command.
 * RemoveListener undoes AddListener with the same method references.
 */
using UnityEngine;
using System;

namespace HotFix
{
    public class HotFixClientToNet : HotFixBase
    {
        public void AddListener()
        {
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(TestFun, HotFixCommandType.CmdType_Test);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(DriftingBottleFun, HotFixCommandType.CmdType_DriftingBottle);
        }

        public void RemoveListener()
        {
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(TestFun, HotFixCommandType.CmdType_Test);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(DriftingBottleFun, HotFixCommandType.CmdType_DriftingBottle);
        }

        private void TestFun(HotFixIEngineCommandData cmd)
        {
            // No argument is given, so the deferred call gets null.
            OnAddDelayTimeEvent(CallTestFun);
        }

        private void CallTestFun(object obj)
        {

        }
        private void DriftingBottleFun(HotFixIEngineCommandData cmd)
        {
            // The incoming command is forwarded so it comes back as obj in CallDriftingBottleFun.
            OnAddDelayTimeEvent(CallDriftingBottleFun,cmd);
        }

        private void CallDriftingBottleFun(object obj)
        {
            // The deferred argument is the original command, cast back to its concrete type.
            Cmd_GetDriftingBottleRewardTest command = obj as Cmd_GetDriftingBottleRewardTest;
            int nSn = 0;
            // This is a linear scan over the saved bottles, and the first entry whose m_nOnlySn
            // equals the command's uniqueID wins. When none matches, nSn stays 0 and a request
            // with nRe 0 is still queued.
            for (int ii = 0; ii < Singleton<GameData>.Instance.m_aSaveData.m_ltDriftingBottleSaveData.Count; ++ii)
            {
                DriftingBottleSaveData data = Singleton<GameData>.Instance.m_aSaveData.m_ltDriftingBottleSaveData[ii];
                if (data.m_nOnlySn == command.uniqueID)
                {
                    // The saved item number selects a design row, and that row's reward number
                    // becomes the request's nRe.
                    nSn = Singleton<GameRunTimeData>.Instance.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.DriftingBottle, data.m_nItemSN).nDriftingBottleRewardSN;
                    break;
                }
            }

            Cmd_RequestDriftingBottleRewardTest cmdTest = new Cmd_RequestDriftingBottleRewardTest();
            cmdTest.uniqueID = command.uniqueID;
            cmdTest.nRe = nSn;
            HotFixSingleton<HotFixCommandManager>.Instance.VQueueCommand(cmdTest);
        }

        /// <summary>
        /// Every deferred handler shares the 0.5 delay value, and ags (null by default) is passed
        /// along with fun.
        /// </summary>
        private void OnAddDelayTimeEvent(Action<object> fun ,object ags=null)
        {
            AddDelayTimeEvent(fun, 0.5f, ags);
        }
    }
}
