// Stand-in for the game server: TCP on 127.0.0.1, frames of int32 length, int32 message id, protobuf bytes (big-endian); answers PlayerLoginC2S with the player's data.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Proto.HotFix;

namespace Servers
{
    public class GameServer
    {
        public readonly AccountStore Accounts = new AccountStore();
        public readonly string strIp = "127.0.0.1";
        public int nPort;
        public int nServerGroup = 1;
        public int nServerId = 1;

        private TcpListener m_aListener;

        /// <summary>Listens on a free port of 127.0.0.1 and returns it.</summary>
        public int Start()
        {
            m_aListener = new TcpListener(IPAddress.Loopback, 0);
            m_aListener.Start();
            nPort = ((IPEndPoint)m_aListener.LocalEndpoint).Port;
            new Thread(Listen) { IsBackground = true }.Start();
            return nPort;
        }

        /// <summary>Lowercase hex md5 of the UTF-8 (Encoding.Default) bytes of openId + pid + serverId + "Magic", as the client makes it.</summary>
        private static string GetLoginMd5(long nOpenId, long nPid, int nServerId)
        {
            string str = nOpenId.ToString() + nPid.ToString() + nServerId.ToString() + "Magic";
            StringBuilder sb = new StringBuilder();
            foreach (byte b in MD5.HashData(Encoding.Default.GetBytes(str)))
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        private void Listen()
        {
            TcpListener aListener = m_aListener;
            while (true)
            {
                TcpClient aClient;
                try
                {
                    aClient = aListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                GameConnection aConnection = new GameConnection(aClient);
                new Thread(() => Serve(aConnection)) { IsBackground = true }.Start();
            }
        }

        private void Serve(GameConnection aConnection)
        {
            try
            {
                while (true)
                {
                    int nMsgId;
                    byte[] arr = aConnection.Read(out nMsgId);
                    if (nMsgId == (int)HotFixCmdEnum.PlayerLoginC2S)
                    {
                        if (!OnLogin(aConnection, arr))
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            aConnection.Close();
        }

        /// <summary>Checks the login and sends the player's data; false for a wrong login (the connection is then closed).</summary>
        private bool OnLogin(GameConnection aConnection, byte[] arr)
        {
            PlayerLogin_C2S aMsg = PlayerLogin_C2S.Parser.ParseFrom(arr);
            Account aAccount = Accounts.GetByOpenId(aMsg.OpenId);
            if (aAccount == null || aAccount.nPid != aMsg.Pid || aMsg.ServerId != nServerId)
                return false;
            if (aMsg.Md5Str != GetLoginMd5(aMsg.OpenId, aMsg.Pid, aMsg.ServerId))
                return false;

            AccountData aData = aAccount.aData;
            lock (aData)
            {
                aConnection.Send((int)HotFixCmdEnum.PlayerLoginS2C, MakePlayer(aAccount));
                aConnection.Send((int)HotFixCmdEnum.PlayerLoginInitSkillS2C, MakeSkill(aData));
                aConnection.Send((int)HotFixCmdEnum.PlayerLoginInitHeroS2C, MakeHero(aData));
                aConnection.Send((int)HotFixCmdEnum.PlayerLoginInitItemS2C, MakeItem(aData));
                aConnection.Send((int)HotFixCmdEnum.PlayerLoginInitChuanGuanS2C, MakeStage(aData));
                aConnection.Send((int)HotFixCmdEnum.PlayerLoginInitFinishS2C, new PlayerInitFinish());
            }
            return true;
        }

        private static PlayerLogin_S2C MakePlayer(Account aAccount)
        {
            AccountPlayer a = aAccount.aData.player;
            PlayerVO aPlayer = new PlayerVO();
            aPlayer.Id = aAccount.nOpenId;
            aPlayer.Name = a.name ?? "";
            aPlayer.Lv = a.lv;
            aPlayer.GoldNum = a.gold;
            aPlayer.DiamondNum = a.diamond;
            PlayerLogin_S2C aMsg = new PlayerLogin_S2C();
            aMsg.Player = aPlayer;
            return aMsg;
        }

        private static SkillInfoVO MakeSkillInfo(AccountSkill a)
        {
            SkillInfoVO aSkill = new SkillInfoVO();
            aSkill.Sn = a.sn;
            aSkill.Lv = a.lv;
            aSkill.Num = a.num;
            aSkill.BreakLv = a.breakLv;
            aSkill.SoltNum = a.soltNum;
            foreach (AccountTalent t in a.talents)
            {
                SubTalentDataVO aTalent = new SubTalentDataVO();
                aTalent.NTalentSN = t.sn;
                aTalent.NStep = t.step;
                aSkill.TalentData.Add(aTalent);
            }
            return aSkill;
        }

        private static PlayerInitSkillInfo_S2C MakeSkill(AccountData aData)
        {
            PlayerInitSkillInfo_S2C aMsg = new PlayerInitSkillInfo_S2C();
            foreach (int nSN in aData.unlockSkills)
                aMsg.UnLockSkillSN.Add(nSN);
            foreach (AccountSkill a in aData.skills)
                aMsg.SkillInfoData.Add(MakeSkillInfo(a));
            foreach (int[] arr in aData.skillGroups)
            {
                SkillGroupVO aGroup = new SkillGroupVO();
                foreach (int nSN in arr)
                    aGroup.SkillId.Add(nSN);
                aMsg.Group.Add(aGroup);
            }
            aMsg.CurrGroup = aData.curGroup;
            return aMsg;
        }

        private static PlayerInitHeroInfo_S2C MakeHero(AccountData aData)
        {
            PlayerInitHeroInfo_S2C aMsg = new PlayerInitHeroInfo_S2C();
            aMsg.SelectHeroSN = aData.selectHero;
            foreach (AccountHero a in aData.heroes)
            {
                HeroInfoVO aHero = new HeroInfoVO();
                aHero.Sn = a.sn;
                aHero.Lv = a.lv;
                aMsg.HeroInfoData.Add(aHero);
            }
            return aMsg;
        }

        /// <summary>Id is the item type (0 = CommonItemType.Item).</summary>
        private static ItemInfoVO MakeItemInfo(int nSN, int nNum)
        {
            ItemInfoVO aItem = new ItemInfoVO();
            aItem.Sn = nSN;
            aItem.Num = nNum;
            return aItem;
        }

        private static PlayerInitItemInfo_S2C MakeItem(AccountData aData)
        {
            PlayerInitItemInfo_S2C aMsg = new PlayerInitItemInfo_S2C();
            foreach (AccountItem a in aData.items)
                aMsg.ItemInfoData.Add(MakeItemInfo(a.sn, a.num));
            return aMsg;
        }

        private static PlayerInitChuangguanInfo_S2C MakeStage(AccountData aData)
        {
            AccountStage a = aData.stage;
            PlayerInitChuangguanInfo_S2C aMsg = new PlayerInitChuangguanInfo_S2C();
            aMsg.MainLv = a.mainLv;
            aMsg.Lv = a.lv;
            aMsg.MaxMainLv = a.maxMainLv;
            aMsg.MaxLv = a.maxLv;
            foreach (int n in a.rewards)
                aMsg.ReceiveRewardData.Add(n);
            return aMsg;
        }
    }

    /// <summary>One client connection of the game server: reads and writes frames.</summary>
    public class GameConnection
    {
        private readonly TcpClient m_aClient;
        private readonly NetworkStream m_aStream;

        public GameConnection(TcpClient aClient)
        {
            m_aClient = aClient;
            m_aStream = aClient.GetStream();
        }

        /// <summary>The next frame's protobuf bytes and message id; throws at the end of the stream or on a bad length.</summary>
        public byte[] Read(out int nMsgId)
        {
            int nLength = BinaryPrimitives.ReadInt32BigEndian(ReadExactly(4));
            nMsgId = BinaryPrimitives.ReadInt32BigEndian(ReadExactly(4));
            return ReadExactly(nLength - 4);
        }

        private byte[] ReadExactly(int nCount)
        {
            byte[] arr = new byte[nCount];
            m_aStream.ReadExactly(arr, 0, nCount);
            return arr;
        }

        /// <summary>Writes one frame.</summary>
        public void Send(int nMsgId, IMessage aMsg)
        {
            MemoryStream aBody = new MemoryStream();
            aMsg.WriteTo(aBody);
            byte[] arrBody = aBody.ToArray();
            byte[] arr = new byte[8 + arrBody.Length];
            BinaryPrimitives.WriteInt32BigEndian(arr, 4 + arrBody.Length);
            BinaryPrimitives.WriteInt32BigEndian(arr.AsSpan(4), nMsgId);
            arrBody.CopyTo(arr, 8);
            m_aStream.Write(arr, 0, arr.Length);
        }

        public void Close()
        {
            m_aClient.Close();
        }
    }
}
