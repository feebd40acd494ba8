/*
 * Lists every challenge from ChallengeDataManager and launches the one clicked. DevInit rebuilds
 * one row per challenge and routes each row's click to OnClickBtnEvent. That handler runs
 * OnClickChallengeEvent, then destroys the row and closes the window whatever the outcome.
 * OnClickChallengeEvent either claims a finished challenge's reward or picks the cope scene for
 * its finish condition and checks that the required skills are equipped. If they are, it stores
 * the scene and challenge as current and starts the game through m_aHotFixLobbyUILogic, which must
 * be assigned by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PGMsg;
using UnityEngine.UI;
namespace HotFix
{
    public class HotFixChallengeUILogic : HotFixUIBase
    {
        
        
          public HotFixLobbyUILogic_2 m_aHotFixLobbyUILogic;
        
         
        public GameObject CommonBackBtn;
        

        

        public Transform m_aContent;
     


        private string strChallengeComPath = "Assets/Art/pgbundle/UI/package_challengeleui/Challenge_ChallengeItem.prefab";
     
        

        public List<HotFixChallengeItemDev> ltChallengeItemDev = new List<HotFixChallengeItemDev>();
        
        public override void Init()
        {
            base.Init();
            m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = Singleton<UIManager>.Instance.GetUIPath("ChallengeUI");
        }
        public override void InitLoadSucceeObj()
        {
            base.InitLoadSucceeObj();
            m_aContent = Find("Content").GetComponent<Transform>();
            CommonBackBtn = Find("CommonBackBtn").gameObject;
            Find("Button", CommonBackBtn.transform).GetComponent<Button>().onClick.AddListener(OnClickBackButton);
        }

        private void OnClickChallengeEvent(int nID)
        {
            ChallengeData aData = Singleton<ChallengeDataManager>.Instance.m_ltChallengeData.Find(aChallenge => aChallenge.nID == nID);
            if (aData.m_bFinish)
            {
                // A finished challenge only claims its reward here: no scene is set and no game
                // starts.
                Singleton<ChallengeDataManager>.Instance.GetChallengeReward(nID);
                return;
            }
            // A challenge with no finish condition falls back to the Wuqi case, which selects the
            // weapon cope scene.
            switch (aData.m_aFinishCondition?.m_eChallengeCopeType ?? ChallengeCopeType.Wuqi)
            {
                case ChallengeCopeType.Wuqi:
                    PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aScene => aScene.m_eCopeSceneType == T_CopeSceneType.E_CT_WeaponCope);
                    break;
                case ChallengeCopeType.Pifa:
                    PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aScene => aScene.m_eCopeSceneType == T_CopeSceneType.E_CT_SkinCope);
                    break;
                case ChallengeCopeType.Zhuangshiwu:
                    PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aScene => aScene.m_eCopeSceneType == T_CopeSceneType.E_CT_PropCope);
                    break;
                case ChallengeCopeType.Boss:
                    PublicConst.m_aCurCopeScene = Singleton<GameRunTimeData>.Instance.ltWujingCopeSceneData.Find(aScene => aScene.m_eCopeSceneType == T_CopeSceneType.E_CT_BossCope);
                    break;
            }
            // 校验
            bool bCheck = false;
            // strTemp starts null, and C# concatenation treats null as empty, so the first name
            // appended gives "【name】".
            string strTemp = null;
            // 主动技能type  type==9需要校验 
            if (aData.m_aPlus != null && aData.m_aPlus.m_aFactorData != null && aData.m_aPlus.m_aFactorData.m_eFactorDataType == T_FactorDataType.E_FAT_CheckPlayer_Skill)
            {
                // Every required skill SN missing from the current selection is named, so the
                // message lists all missing skills at once.
                for (int i = 0; i < aData.m_aPlus.m_aFactorData.ltSN.Count; i++)
                {
                    if (!Singleton<GameData>.Instance.GetCurSelectSkill().Contains(aData.m_aPlus.m_aFactorData.ltSN[i]))
                    {
                        var sd = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(aData.m_aPlus.m_aFactorData.ltSN[i]);
                        strTemp += "【" + sd.m_strSkillName + "】";
                        bCheck = true;
                    }
                }
                if (bCheck)
                {
                    Singleton<UIManager>.Instance.OpenMessageBoxTwo($"勇士！你尚未装配上\"{strTemp}\"，请装配上再来挑战！");
                    // Returning here leaves the scene chosen above in PublicConst, but the
                    // challenge is not recorded and the game does not start. The caller still
                    // destroys the row and closes the window.
                    return;
                }
            }
            // The negative effect gets the same check. bCheck is always false on reaching this
            // point, because a true value returned above.
            if (aData.m_aSub != null && aData.m_aSub.m_aFactorData != null && aData.m_aSub.m_aFactorData.m_eFactorDataType == T_FactorDataType.E_FAT_CheckPlayer_Skill)
            {
                for (int i = 0; i < aData.m_aSub.m_aFactorData.ltSN.Count; i++)
                {
                    if (!Singleton<GameData>.Instance.GetCurSelectSkill().Contains(aData.m_aSub.m_aFactorData.ltSN[i]))
                    {
                        var sd = Singleton<GameRunTimeData>.Instance.GetSkillDataBySN(aData.m_aSub.m_aFactorData.ltSN[i]);
                        strTemp += "【" + sd.m_strSkillName + "】";
                        bCheck = true;
                    }
                }
                if (bCheck)
                {
                    Singleton<UIManager>.Instance.OpenMessageBoxTwo($"勇士！你尚未装配上\"{strTemp}\"，请装配上再来挑战！");
                    return;
                }
            }
            // Launch state: the scene type is copied from the chosen scene and play starts at
            // scene index 0. The challenge ID is recorded before the lobby starts the game.
            PublicConst.m_eCurSceneType = PublicConst.m_aCurCopeScene.m_eCopeSceneType;
            PublicConst.m_nCurCopeSceneIndex = 0;
            Singleton<ChallengeDataManager>.Instance.SetCurChallengeData(nID);
            m_aHotFixLobbyUILogic.StartGameEvent();
        }

        public override void OnUIOpen()
        {
            base.OnUIOpen();
            
            DevInit();
        }
        private void OnBackEvent()
        {
            Close();
        }
        /// <summary>
        /// 初始化挑战内容
        /// </summary>
        public void DevInit()
        {
            // Old rows are destroyed before rebuilding, so reopening the window does not duplicate
            // entries.
            foreach (var aItem in ltChallengeItemDev)
            {
                Singleton<ResouceLoadManager>.Instance.DestroyObj(aItem.m_aObj);
            }
            ltChallengeItemDev.Clear();
            // 遍历复制预设
            foreach (var aChallengeData in Singleton<ChallengeDataManager>.Instance.m_ltChallengeData)
            {
                 
                GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(strChallengeComPath);
                // Passing false keeps the prefab's local layout under m_aContent.
                aObj.transform.SetParent(m_aContent, false);
                HotFixChallengeItemDev aChallengeItemDev = new HotFixChallengeItemDev(aObj.transform);
                aChallengeItemDev.OnClickBtnEvent = OnClickBtnEvent;
                aChallengeItemDev.DevInit(aChallengeData);
                ltChallengeItemDev.Add(aChallengeItemDev);
            }
        }
        /// <summary>
        /// 当按下开启挑战的按钮事件
        /// </summary>
        /// <param name="nID"></param>
        private void OnClickBtnEvent(HotFixChallengeItemDev aItem, int nID)
        {
            OnClickChallengeEvent(nID);
            // The clicked row is removed even after a reward claim or a failed skill check. The
            // full list is rebuilt by DevInit on the next open.
            ltChallengeItemDev.Remove(aItem);
            Singleton<ResouceLoadManager>.Instance.DestroyObj(aItem.m_aObj);
            Close();
        }

        public void OnClickBackButton()
        {
            OnBackEvent();
        }
    }
}
