/*
 * Drives the login scene. Create shows the loading screen and loads the Unity scene "Login". Init
 * records the current scene globals, queues a scene-change command on the non-hot-fix
 * CommandManager, and schedules the login UI to open at 0.1 s and the loading screen to hide at
 * 0.5 s. Opening the UI posts a device login as JSON. A code 200 reply stores the account ids and
 * the TCP endpoint, then shows the enter button. Entering either connects over TCP or goes
 * straight to the main scene. A CmdType_NetLogin command then decides between the main scene and a
 * login restart.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using NetEngine;

namespace HotFix
{
    public class HotFixLoginSceneLogic : HotFixLogicSceneBase
    {

	    AudioSource m_aBGM;
        HotFixLoginUILogic m_aLoginUI = null;

        RecivezoneGroup m_aRecivezoneGroup;

        public override void Create()
        {
            base.Create();
            m_eLogicSceneType = HotFixT_LogicSceneType.E_Login;

            HotFixSingleton<HotFixUIManager>.Instance.OnOpenLoading(true);
            SceneManager.LoadScene("Login");
        }

	     public override void Init()
         {
            base.Init();

            GameObject bgmObj = GameObject.Find("BGM");
		    // When no object named "BGM" exists in the loaded scene, m_aBGM stays null instead of
		    // throwing.
		    m_aBGM = bgmObj?.GetComponent<AudioSource>();

            base.Init();
            PublicConst.m_eCurLogicSceneType = this.m_eLogicSceneType;
            PublicConst.m_eCurSceneType = T_CopeSceneType.E_LOGIN_SCENE;
            PublicConst.m_aCurCopeScene = null;

            //因为之前在菜单界面播放了某个背景音乐需要情况一下切到背景场景播放正常背景音乐
            Cmd_ChangeScene cmd_ChangeScene = new Cmd_ChangeScene();         
            Singleton<CommandManager>.Instance.VQueueCommand(cmd_ChangeScene);

            // Restores normal game speed in case an earlier scene left time scaled or paused.
            Time.timeScale = 1;

            // The UI opens before the loading screen is hidden, so it is already built when it
            // becomes visible.
            AddDelayTimeEvent(OpenLoginUI,0.1f);
            AddDelayTimeEvent(CloseLoaing,0.5f);
       }

        protected override void AddMsgReceived()
        {
            base.AddMsgReceived();
            // The method group makes a delegate equal to the one passed in RemoveMsgReceived, so
            // the manager can find and remove it by equality.
            HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(OnHandleLogin, HotFixCommandType.CmdType_NetLogin);
        }
        
        protected override void RemoveMsgReceived()
        {
            base.RemoveMsgReceived();
            HotFixSingleton<HotFixCommandManager>.Instance.VRemoveListener(OnHandleLogin, HotFixCommandType.CmdType_NetLogin);
        }

    
        /// <summary>
        /// nState 0 goes to the main game; a nonzero (failed) state starts the login scene again.
        /// </summary>
        void OnHandleLogin(HotFixIEngineCommandData cmd)
	    {
        
		    // Safe to read as Cmd_NetLogin, because this handler is registered only for
		    // CmdType_NetLogin.
		    Cmd_NetLogin cmdCs= cmd as Cmd_NetLogin;

		    if (cmdCs.nState == 0)
		    {
			    HotFixSingleton<HotFixLogicManager>.Instance.ChangeToSceneByType((int)HotFixT_LogicSceneType.E_Main);
		    }
		    else
		    {
			    //登录失败
			    HotFixSingleton<HotFixLogicManager>.Instance.ChangeToSceneByType((int)HotFixT_LogicSceneType.E_Login);
		    }
     
	    }

        void CloseLoaing(object obj)
        {
            HotFixSingleton<HotFixUIManager>.Instance.OnOpenLoading(false);
        }

        void OpenLoginUI(object obj)
        {
            // Init runs before the back-reference is set and before Open, and the request below is
            // sent once the UI is visible.
            m_aLoginUI = new HotFixLoginUILogic();
            m_aLoginUI.Init();
            m_aLoginUI.m_aHotFixLoginSceneLogic = this;
            m_aLoginUI.Open();

            string url = HotFixPublicConst.loginWebUrl;
            WiWWW www = WiWWWManager.GetWWW();
            www.OnRequestErrorCallBack = OnRequestErrorCallBack;
              www.OnRequestPostFinishCallback = OnRequestPostFinishCallback;

            SendToLoginData newdata = new SendToLoginData();
            newdata.appkey = "test";
              string deviceId = PlayerPrefs.GetString("deviceId");
            // On first run an id is made from the current time's binary form and stored in
            // PlayerPrefs. Later runs reuse the stored value.
            if (String.IsNullOrEmpty(deviceId))
            {
                deviceId = System.DateTime.Now.ToBinary().ToString();
                PlayerPrefs.SetString("deviceId", deviceId);
            }
            newdata.deviceId = deviceId;
            newdata.deviceType = "Android";
            string jsonStr = LitJson.JsonMapper.ToJson(newdata);
            Debug.Log("jsonStr " + jsonStr);
            www.RequestPostJson(url, jsonStr);
        }

     

        void OnRequestPostFinishCallback(string url, string jsonStr)
        {
            Debug.Log("OnRequestPostFinishCallback  " + url + " json " + jsonStr);

            // The reply is read dynamically. Only code 200 is handled, and any other code leaves
            // the UI without the enter button and logs nothing.
            LitJson.JsonData jsonObject = LitJson.JsonMapper.ToObject(jsonStr);

            int code = (int)jsonObject["code"];

            if(code == 200)
            {
                string curDeviceId = jsonObject["data"]["deviceId"].ToString();

                // The server's device id is treated as authoritative and replaces the stored one
                // when they differ.
                if (PlayerPrefs.GetString("deviceId") != curDeviceId)
                {
                    PlayerPrefs.SetString("deviceId", curDeviceId);
                }

                string openIdStr = jsonObject["data"]["openId"].ToString();
                // openId and pid arrive as JSON values read through their string form and parsed
                // to long. A non-numeric value makes long.Parse throw a FormatException.
                long openId = long.Parse(openIdStr);
                Singleton<GameData>.Instance.SetOpenId(openId);

                string pidStr = jsonObject["data"]["pid"].ToString();
                long pid = long.Parse(pidStr);
                Singleton<GameData>.Instance.SetPId(pid);

                Singleton<GameData>.Instance.Server_group = (int)jsonObject["data"]["serverGroup"];
                Singleton<GameData>.Instance.ServerId = (int)jsonObject["data"]["serverId"];

                // This endpoint is what OnEnterBtnClick connects to.
                HotFixPublicConst.TcpUrl = jsonObject["data"]["ip"].ToString();
                HotFixPublicConst.nPort = (int)jsonObject["data"]["port"];
                m_aLoginUI.ShowEnterBtn();
            }

        }

        /// <summary>
        /// 发送登录请求成功回调
        /// </summary>

        void OnRequestPostFinishCallback1(string url, string jsonStr)
        {
            // Handles the zone-group reply. On success it offers the list to the UI and requests
            // the endpoint for the first group, data[0].
            m_aRecivezoneGroup = LitJson.JsonMapper.ToObject<RecivezoneGroup>(jsonStr);
           if(m_aRecivezoneGroup.code == 200)
           {
                string selecturl = HotFixPublicConst.selectzoneWebUrl;
                WiWWW www = WiWWWManager.GetWWW();
                www.OnRequestErrorCallBack = OnRequestErrorCallBack;
                www.OnRequestPostFinishCallback = OnRequestPostFinishCallback2;

                SendToLoginData2 data = new SendToLoginData2();
                data.appkey = "test";
                data.zoneGroupId =  m_aRecivezoneGroup.data[0].zoneGroupId;
                if(m_aLoginUI!=null)
                {
                    m_aLoginUI.SetServerData(m_aRecivezoneGroup.data);
                }

                string jsonStr1 = LitJson.JsonMapper.ToJson(data);
                www.RequestPostJson(selecturl, jsonStr1);
            }
           else
            {
                MyLog.LogError("链接大区服务器错误：Code：", m_aRecivezoneGroup.code, "Message ", m_aRecivezoneGroup.message);
            }
        }


        
        void OnRequestPostFinishCallback2(string url, string jsonStr)
        {
            LitJson.JsonData jsonObject = LitJson.JsonMapper.ToObject(jsonStr);
            

            int code = (int)jsonObject["code"];
            if(code == 200)
            {

                // Stores the TCP endpoint for the selected zone, as the device login reply does,
                // then enables entering.
                HotFixPublicConst.TcpUrl = jsonObject["data"]["ip"].ToString();
                HotFixPublicConst.nPort = (int)jsonObject["data"]["port"];
                m_aLoginUI.ShowEnterBtn();

            }
            else
            {
                MyLog.LogError("链接服务器错误：Code：", code, "Message ",jsonObject["message"]);
            }
        }

        void OnRequestErrorCallBack(string strError, string fileName)
        {
            Debug.Log("OnRequestErrorCallBack " + strError);
        }




        

        internal override void OnHandleConnected()
        {
        }

        internal override void OnHandleDisconnect()
        {
        }


        
        public override void Release()
        {
            base.Release();
            // The login UI is created only after the 0.1 s delay, so it may still be null when the
            // scene is released early.
            if (m_aLoginUI != null)
            {
                m_aLoginUI.Release();
            }
        }



        internal void OnEnterBtnClick()
        {
            // With networking on, the scene change waits for the connection. Without it, the main
            // scene is entered directly.
            if (PublicConst.bUseNet)
            {
                NetEngine.TcpSocket.Instance.Connect(HotFixPublicConst.TcpUrl, HotFixPublicConst.nPort);
            }
            else
            {
                HotFixSingleton<HotFixLogicManager>.Instance.ChangeToSceneByType((int)HotFixT_LogicSceneType.E_Main);
            }
        }


		

    }
}
