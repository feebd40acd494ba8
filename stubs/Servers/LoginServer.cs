// Stand-in for the game's login web service: POST JSON {appkey, deviceId, deviceType} in, the device's account and the game server's address out (as HotFixLoginSceneLogic reads them).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LitJson;

namespace Servers
{
    public class LoginServer
    {
        /// <summary>When not 0, the next reply carries this code (and no data); it is then reset to 0.</summary>
        public int nForceCode;

        private HttpListener m_aListener;
        private GameServer m_aGame;

        /// <summary>http://127.0.0.1:{port}/ once started.</summary>
        public string Url { get; private set; }

        /// <summary>Listens on a free port of 127.0.0.1; the accounts and the address handed out are the game server's. Returns Url.</summary>
        public string Start(GameServer aGame)
        {
            m_aGame = aGame;
            for (int i = 0; ; i++)
            {
                string strUrl = "http://127.0.0.1:" + GetFreePort() + "/";
                HttpListener aListener = new HttpListener();
                aListener.Prefixes.Add(strUrl);
                try
                {
                    aListener.Start();
                }
                catch (HttpListenerException)
                {
                    // The port was taken between the look-up and the start.
                    aListener.Close();
                    if (i >= 10)
                        throw;
                    continue;
                }
                m_aListener = aListener;
                Url = strUrl;
                break;
            }
            new Thread(Listen) { IsBackground = true }.Start();
            return Url;
        }

        private static int GetFreePort()
        {
            TcpListener a = new TcpListener(IPAddress.Loopback, 0);
            a.Start();
            int nPort = ((IPEndPoint)a.LocalEndpoint).Port;
            a.Stop();
            return nPort;
        }

        private void Listen()
        {
            HttpListener aListener = m_aListener;
            while (aListener.IsListening)
            {
                HttpListenerContext aContext;
                try
                {
                    aContext = aListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    string strBody;
                    using (StreamReader aReader = new StreamReader(aContext.Request.InputStream, Encoding.UTF8))
                        strBody = aReader.ReadToEnd();
                    string strReply = Answer(strBody);
                    byte[] arr = Encoding.UTF8.GetBytes(strReply);
                    aContext.Response.ContentType = "application/json; charset=utf-8";
                    aContext.Response.ContentLength64 = arr.Length;
                    aContext.Response.OutputStream.Write(arr, 0, arr.Length);
                    aContext.Response.Close();
                }
                catch (Exception)
                {
                    aContext.Response.Abort();
                }
            }
        }

        /// <summary>The JSON reply to one request.</summary>
        public string Answer(string strBody)
        {
            int nCode = Interlocked.Exchange(ref nForceCode, 0);
            if (nCode != 0)
                return Error(nCode, "forced code");
            string strDeviceId;
            try
            {
                strDeviceId = JsonMapper.ToObject(strBody)["deviceId"].ToString();
            }
            catch (Exception)
            {
                return Error(400, "no deviceId");
            }

            Account aAccount = m_aGame.Accounts.GetOrCreate(strDeviceId);
            JsonData aData = new JsonData();
            aData["deviceId"] = aAccount.strDeviceId;
            aData["openId"] = aAccount.nOpenId.ToString();
            aData["pid"] = aAccount.nPid.ToString();
            aData["serverGroup"] = m_aGame.nServerGroup;
            aData["serverId"] = m_aGame.nServerId;
            aData["ip"] = m_aGame.strIp;
            aData["port"] = m_aGame.nPort;
            JsonData aReply = new JsonData();
            aReply["code"] = 200;
            aReply["data"] = aData;
            return aReply.ToJson();
        }

        private static string Error(int nCode, string strMessage)
        {
            JsonData aReply = new JsonData();
            aReply["code"] = nCode;
            aReply["message"] = strMessage;
            return aReply.ToJson();
        }
    }
}
