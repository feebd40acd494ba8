/*
 * Drives the lobby. Create shows the loading screen, registers command listeners and loads the
 * Lobby scene. Init runs once the scene is in place: it resets shared PublicConst state, refreshes
 * save and run-time data, checks daily and shop data, and schedules the lobby UI and the closing
 * of the loading screen through delay events. UpdateTick forwards each frame to the player
 * manager. Release tears down the UI, pools and loaded assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using NetEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace HotFix
{
    public class HotFixLobbySceneLogic : HotFixLogicSceneBase
    {
        public Camera m_aMainCamera;
        public AudioSource m_aBGM;
        public bool bShowPetUI = false;
        public PetData m_aSongPet;
        public HotFixLobbyUILogic_2 m_aLobbyUI = null;
        public override void Create()
        {
            base.Create();
            m_eLogicSceneType = HotFixT_LogicSceneType.E_Lobby;
            HotFixSingleton<HotFixUIManager>.Instance.OnOpenLoading(true);
            SceneManager.LoadScene("Lobby");
        }

        public override void Init()
        {
            GameObject aBGMobj = GameObject.Find("BGM");
            m_aBGM = aBGMobj?.GetComponent<AudioSource>();

            PublicConst.bTiaolou = false;

            base.Init();
            PublicConst.m_eCurLogicSceneType = m_eLogicSceneType;
            PublicConst.m_eCurSceneType = T_CopeSceneType.CopeSceneType_Lobby;
            PublicConst.m_aCurCopeScene = null;
            Cmd_ChangeScene cmd = new Cmd_ChangeScene();
            Singleton<CommandManager>.Instance.VQueueCommand(cmd);
            Time.timeScale = 1;
            bShowPetUI = false;
            PublicConst.bShowAD = false;
            PublicConst.bHasRunTimeData = Singleton<GameData>.Instance.HasRunTimeData();

            Singleton<GameRunTimeData>.Instance.RefreshData();

            InitRandomRoomData();

            //即将解锁地图
            if (Singleton<GameData>.Instance.m_aSaveData.m_aDLCSceneSaveData.m_nNewUnLockSN != 0)
            {
                // A nonzero pending SN is unlocked, then reset to 0 so a later Init does not
                // unlock it again.
                List<int> ltDLCSN = new List<int>();
                ltDLCSN.Add(Singleton<GameData>.Instance.m_aSaveData.m_aDLCSceneSaveData.m_nNewUnLockSN);
                Singleton<GameRunTimeData>.Instance.UnLockSceneData(ltDLCSN);
                Singleton<GameData>.Instance.SetNewUnLockDLC(0);
            }

            // Task, world, reward and temple save data are initialized here only while the save's
            // bMainTaskInit flag is false.
            if (!Singleton<GameData>.Instance.m_aSaveData.bMainTaskInit)
            {
                Singleton<TaskManager>.Instance.InitTaskMainData();
                Singleton<GameData>.Instance.InitWorldSaveData();
                Singleton<GameData>.Instance.InitChuangGuanRewardSaveData();
                Singleton<GameData>.Instance.InitTempleSaveData();
            }
            // The coroutine has no yield return, so Unity runs its whole body during
            // StartCoroutine, before the next line.
            MonoBehaviourInstance<IEnumeratorTool>.instance.StartCoroutine(CheckShopData());

            //检查是否有杀怪得obj（已获得）
            Singleton<RandomEventManager>.Instance.GetGlobeEventData();

            //挑战界面复原
            Singleton<ChallengeDataManager>.Instance.GetChallengeData();

            // Fires on a later Tick, not during Init, because delay events added now wait in the
            // cache until the next countdown pass.
            AddDelayTimeEvent(OpenLobbyUI, 0.1f);

            // Each save-repair flag is cleared as its message is shown, so the message appears
            // only once.
            if (PublicConst.bSaveBed)
            {
                PublicConst.bSaveBed = false;
                Singleton<UIManager>.Instance.OpenMessageBoxOne("您的存档已坏，已删档重建", null);
            }
            if (PublicConst.bSaveCurBed)
            {
                PublicConst.bSaveCurBed = false;
                Singleton<UIManager>.Instance.OpenMessageBoxOne("您的当前存档已坏，已回退到上一次的存档", null);
            }

            m_aBGM.volume = Singleton<GameData>.Instance.OpenBG ? 1 : 0;
            CheckFirstStartAdPreLoad();
            // Paired with the loading screen opened in Create; it closes after about 1.5 seconds
            // of Ticks.
            AddDelayTimeEvent(CloseLoaing,1.5f);
        }

        void OpenLobbyUI(object obj)
        {
            m_aLobbyUI = new HotFixLobbyUILogic_2();
            m_aLobbyUI.Init();
            m_aLobbyUI.Open();
        }

        //初始化随机房间计数器
        private void InitRandomRoomData()
        {
            // Clearing first matters because Dictionary.Add throws on a key already present, which
            // a second Init would otherwise hit.
            PublicConst.mapRandomRoomCount.Clear();
            PublicConst.mapRandomRoomCount.Add(SceneManagerType.s_officetower_1, 0);
            PublicConst.mapRandomRoomCount.Add(SceneManagerType.s_hospital_1, 0);
            PublicConst.mapRandomRoomCount.Add(SceneManagerType.s_prisondungeon_1, 0);
            PublicConst.mapRandomRoomCount.Add(SceneManagerType.s_cemetery, 0);
        }


        private void CheckFirstStartAdPreLoad()
        {
        }

        protected override void AddMsgReceived()
        {
            base.AddMsgReceived();
            Singleton<CommandManager>.Instance.VAddListener(ShowGuideUI, CommandType.CmdType_ShowGuideUi);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnOpenSound, HotFixCommandType.CmdType_OpenSound);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnOpenBG, HotFixCommandType.CmdType_OpenBG);
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnStartGame,HotFixCommandType.CmdType_StartGame);
            
        }

        /// <summary>
        /// Must remove exactly the listeners AddMsgReceived adds, since the base Release calls this
        /// when the scene logic is swapped.
        /// </summary>
        protected override void RemoveMsgReceived()
        {
            base.RemoveMsgReceived();
            Singleton<CommandManager>.Instance.VRemoveListener(ShowGuideUI, CommandType.CmdType_ShowGuideUi);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnOpenSound, HotFixCommandType.CmdType_OpenSound);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnOpenBG, HotFixCommandType.CmdType_OpenBG);
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnStartGame, HotFixCommandType.CmdType_StartGame);
        }

        void OnStartGame(HotFixIEngineCommandData cmd)
        {
            StartGame();
        }

        private void ShowGuideUI(IEngineCommandData cmd)
        {
        }


        void CloseLoaing(object obj)
        {
             HotFixSingleton<HotFixUIManager>.Instance.OnOpenLoading(false);
        }

        IEnumerator CheckShopData()
        {


            bool bNet = false;
            DateTime dtNetTime = MyTools.GetBeijingTime(ref bNet);
            // The day check and both achievement checks run even when network time could not be
            // fetched; only the shop refresh below needs it.
            Singleton<GameData>.Instance.CheckOtherDay(dtNetTime);

            //检查是否要刷新成就。
            Singleton<ChengJiuManager>.Instance.CheckLianxuDengLu();
            //检查是否要刷新成就。
            Singleton<ChengJiuManager>.Instance.CheckLeijiDengLu();

            if (!bNet)
            {
                MyLog.Log("请连接网络");
                yield break ;
            }

            MyTools.RefershShopData(dtNetTime, false);
        }

        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            // Stores the frame's delta in shared PublicConst state for other code to read.
            PublicConst.fDeltaTime = deltaTime;
            Singleton<PlayerManager>.Instance.Tick(deltaTime);
        }

        public override void Release()
        {
            // The base call clears pending delay events and removes this scene's listeners before
            // the UI and managers are released.
            base.Release();
            m_aLobbyUI?.Release();
            m_aLobbyUI = null;
            Singleton<PlayerManager>.Instance.Release();
            Singleton<MapManager>.Instance.Release();
            EngineFactory.EnemyPool.DestroyAllPrefabPool();
            PackageLoader.Instance.ReleaseBundleExStand();
            Singleton<ResouceLoadManager>.Instance.ClearSpawn();//清空寄存器
            // Runs after the pools, bundles and spawn cache are released, since UnloadUnusedAssets
            // frees only assets nothing still references.
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        internal void StartGame()
        {
            Cmd_ChangeToFightScene cmdFight = new Cmd_ChangeToFightScene();
            cmdFight.bFightScene = true;
            // Needs PublicConst.m_aCurCopeScene set before the call. Init sets it to null, so a
            // scene must be chosen after the lobby starts.
            Debug.Log("PublicConst.m_aCurCopeScene.m_strSceneName"+ PublicConst.m_aCurCopeScene.m_strSceneName);
            cmdFight.strSceneName = PublicConst.m_aCurCopeScene.m_strSceneName;
            Singleton<CommandManager>.Instance.VQueueCommand(cmdFight);
        }

        void OnOpenSound(HotFixIEngineCommandData cmd)
        {
        }

        void OnOpenBG(HotFixIEngineCommandData cmd)
        {
            Cmd_OpenBG c_cmd = cmd as Cmd_OpenBG;
            // bchangeSave decides whether the setting is also stored in GameData. The volume is
            // switched to 1 or 0 either way.
            if (c_cmd.bchangeSave)
            {
                Singleton<GameData>.Instance.OpenBG = c_cmd.bOpen;
            }
            m_aBGM.volume = c_cmd.bOpen ? 1 : 0;
        }
    }


}
