/*
 * Static entry points through which engine-side code reaches the hot-fix layer. Scene loads, scene
 * switches, loading-screen and main-menu requests, network messages and connection events are each
 * handed to HotFixLogicManager or HotFixUIManager. GetItemDrop turns a drop table row into
 * per-monster drop weights for four item categories and stores them in GameRunTimeData.
 */
using System.Collections.Generic;
using Proto.HotFix;

namespace HotFix
{
    public class U3DToHotFixHelp
    {
        public static void Test()
        {
            UnityEngine.Debug.Log("Test!!!!!!!!!!!!!!!!! ");
        }

        /// <summary>
        /// Only "Login" and "Lobby" get their own type; any other name becomes E_Main, passed on as
        /// an int.
        /// </summary>
        public static void OnSceneLoaded(string strSceneName)
        {
            MyLog.Log("OnSceneLoaded " + strSceneName);
            HotFixT_LogicSceneType eSceneType = HotFixT_LogicSceneType.E_Main;
            switch (strSceneName)
            {
                case "Login":
                    eSceneType = HotFixT_LogicSceneType.E_Login;
                    break;
                case "Lobby":
                    eSceneType = HotFixT_LogicSceneType.E_Lobby;
                    break;
                default:
                    break;
            }
            HotFixSingleton<HotFixLogicManager>.Instance.InitSceneByType((int)eSceneType);
                 
        }

        public static void ChangeToSceneByType(int nSceneType)
        {
            HotFixSingleton<HotFixLogicManager>.Instance.ChangeToSceneByType(nSceneType);
        }

        public static void OnOpenLoading(bool bOpen)
        {
            HotFixSingleton<HotFixUIManager>.Instance.OnOpenLoading(bOpen);
        }

        public static void OnOpenMainMenu()
        {
            // Needs HotFixLogicManager's main game scene logic to exist when called.
            HotFixSingleton<HotFixLogicManager>.Instance.aHotFixMainGameSceneLogic.OpenHotFixMainMenuUI();
        }

        public static void OnHandleMessage(NetEngine.MSGProtoBuf obj)
        {
            HotFixSingleton<HotFixLogicManager>.Instance.OnHandleMessage(obj);
        }

        public static void OnHandleConnected()
        {
            HotFixSingleton<HotFixLogicManager>.Instance.OnHandleConnected();
        }

        public static void OnHandleDisconnect()
        {
            HotFixSingleton<HotFixLogicManager>.Instance.OnHandleDisconnect();
        }

        /// <summary>
        /// For each category (skill, low-level item, high-level item, gold) it computes a weight
        /// for monster 1 and monster 2 and appends 1.0f as a third entry. With no drop row for
        /// nMainLv and nLv, nothing is stored.
        /// </summary>
        public static void GetItemDrop(int nMainLv, int nLv,int nMaxLayer, int nLayer,float nMonster1, float nMonster2)
        {
            DesignItemDrop aData = Singleton<GameRunTimeData>.Instance.GetItemDropData(nMainLv, nLv);
            if (aData == null)
            {
                return;
            }

            float fl1 = GetItemDropW(aData.nCountSkill, 0.3f, nMaxLayer,nLayer, nMonster1, aData.m_nskill1);
            float fl2 = GetItemDropW(aData.nCountSkill, 0.3f, nMaxLayer, nLayer,nMonster2, aData.m_nskill2);
            List<float> aSkillLts = new List<float>();
            aSkillLts.Add(fl1);
            aSkillLts.Add(fl2);
            aSkillLts.Add(1.0f);

            float fl3 = GetItemDropW(aData.nCountLowLvItem, 0.3f, nMaxLayer,nLayer,  nMonster1, aData.m_nskilllowlvitem1);
            float fl4 = GetItemDropW(aData.nCountLowLvItem, 0.3f, nMaxLayer,nLayer, nMonster2, aData.m_nskilllowlvitem2);
            List<float> aLowLvLts = new List<float>();
            aLowLvLts.Add(fl3);
            aLowLvLts.Add(fl4);
            aLowLvLts.Add(1.0f);

            float fl5 = GetItemDropW(aData.nCountHigLvItem, 0.3f, nMaxLayer, nLayer, nMonster1, aData.m_nskillhiglvitem1);
            float fl6 = GetItemDropW(aData.nCountHigLvItem, 0.3f, nMaxLayer, nLayer, nMonster2, aData.m_nskillhiglvitem2);
            List<float> aHigLvLts = new List<float>();
            aHigLvLts.Add(fl5);
            aHigLvLts.Add(fl6);
            aHigLvLts.Add(1.0f);

            float fl7 = GetItemDropW(aData.nCountGold, 0.3f, nMaxLayer, nLayer,nMonster1, aData.m_ngolditem1);
            float fl8 = GetItemDropW(aData.nCountGold, 0.3f, nMaxLayer, nLayer,nMonster2, aData.m_ngolditem2);
            List<float> aGoldItemLts = new List<float>();
            aGoldItemLts.Add(fl7);
            aGoldItemLts.Add(fl8);
            aGoldItemLts.Add(1.0f);

            Singleton<GameRunTimeData>.Instance.SetSceneItemDropData(aSkillLts, aLowLvLts, aHigLvLts, aGoldItemLts);
        }

        /// <summary>
        /// Weight = nAllCount * fw * (nMaxLayer + nLayer * s) / (nMaxLayer² * (s/2 + 1) + nMaxLayer
        /// * s/2) / (nMonsterNum * nCurNum), with s the configured step. The denominator is the sum
        /// of nMaxLayer + L * s over layers L = 1..nMaxLayer, so those layer factors add up to 1,
        /// weighted toward deeper layers when s &gt; 0. Example: nAllCount 10, fw 0.3, nMaxLayer
        /// 10, nLayer 5, s 1, nMonsterNum 5, nCurNum 2 gives 3 * 15/155 / 10, about 0.029.
        /// </summary>
        private static float GetItemDropW(int nAllCount, float fw,int nMaxLayer,int nLayer, float nMonsterNum, int nCurNum)
        {
            float fStepW = Singleton<GameRunTimeData>.Instance.m_aConfigData.fItemDropStepW;
            // A monster count of 0 is treated as 5, so that divisor is never zero.
            if (nMonsterNum == 0.0f)
                nMonsterNum = 5;
            // A count of 0 returns 0 before the division; with nMaxLayer 0 the layer denominator
            // is 0 and float division gives infinity or NaN instead of throwing.
            if(nCurNum == 0)
                return 0.0f;
            return (float) nAllCount * fw * ((nMaxLayer + (nLayer * fStepW)) / ((nMaxLayer * nMaxLayer) * (fStepW / 2.0f + 1) + nMaxLayer * fStepW / 2.0f)) / (nMonsterNum*nCurNum);
        }
    }
}
