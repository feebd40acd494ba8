/*
 * Owns the active scene logic and the table of network message handlers. Switching scenes releases
 * the current logic and creates the next one from three instances built once and reused, and Tick
 * forwards each frame to whichever is current. Incoming messages are dispatched by numeric id to
 * every registered handler. The login handlers, registered when the singleton is first created,
 * parse each server reply into GameData, and the final one queues Cmd_NetLogin. OnHandleConnected
 * sends the signed login request that starts this sequence.
 */
using Proto.HotFix;
using NetEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using UnityEngine;
using static UnityEngine.UI.GridLayoutGroup;

namespace HotFix
{
    public class HotFixLogicManager : HotFixSingleton<HotFixLogicManager>
    {
        public HotFixLogicSceneBase m_aCurSceneLogic;
        /// <summary>
        /// The same instance is reused each time its scene is entered, so fields not reset in
        /// Create or Init keep their values from the last visit.
        /// </summary>
        HotFixLoginSceneLogic m_aHotFixLoginSceneLogic = new HotFixLoginSceneLogic();
		HotFixLobbySceneLogic m_aHotFixLobbySceneLogic = new HotFixLobbySceneLogic();
        HotFixMainGameSceneLogic m_aHotFixMainGameSceneLogic = new HotFixMainGameSceneLogic();

        /// <summary>
        /// Maps a message id to its handlers, kept in the order they were registered.
        /// </summary>
        Dictionary<int, List<Action<MSGProtoBuf>>> map_HandleMessage = new Dictionary<int, List<Action<MSGProtoBuf>>>();

        public HotFixMainGameSceneLogic aHotFixMainGameSceneLogic
        {
            get
            {
                // Null whenever the current logic is not the main game logic, including when no
                // logic is set.
                return m_aCurSceneLogic as HotFixMainGameSceneLogic;
            }
        }

        protected override void InitSingleton()
        {
            base.InitSingleton();
            // Registration happens once, on the first access to Instance, so handlers are in place
            // before any message is dispatched through this manager.
            AddNetMessageCallFun();
        }

        public void AddHandleMessage(int nType, Action<MSGProtoBuf> handleMessage)
        {
            if (!map_HandleMessage.ContainsKey(nType))
            {
                map_HandleMessage.Add(nType, new List<Action<MSGProtoBuf>>());
            }
            foreach (Action<MSGProtoBuf> item in map_HandleMessage[nType])
            {        
                // Delegate equality compares method and target, so registering the same handler
                // twice for one id is ignored.
                if (item == handleMessage)
                {
                    return;
                }
            }
            map_HandleMessage[nType].Add(handleMessage);
        }

        public void RemoveHandleMessage(int nType, Action<MSGProtoBuf> handleMessage)
        {
            if (!map_HandleMessage.ContainsKey(nType))
            {
                return;
            }
            foreach (Action<MSGProtoBuf> item in map_HandleMessage[nType])
            {
                if (item == handleMessage)
                {
                    // Returns right after Remove, so the list is not enumerated again after being
                    // changed.
                    map_HandleMessage[nType].Remove(handleMessage);
                    return;
                }
            }
        }

        /// <summary>
        /// Ids without an entry are dropped. For example, an ItemUpdateS2C message reaches only
        /// OnHandleUpdataItem unless other code has registered more handlers.
        /// </summary>
        public void DoHandleMessage(MSGProtoBuf msg)
        {
            int nType = msg.IntMsgId;
            if (map_HandleMessage.ContainsKey(nType))
            {
                foreach (Action<MSGProtoBuf> item in map_HandleMessage[nType])
                {
                    item(msg);
                }
            }
        }

        public void ChangeToSceneByType(int nSceneType )
        {
            // Only Login and Lobby have their own logic. Every other value, including fight or an
            // undefined number, selects the main game logic.
            switch ((HotFixT_LogicSceneType)nSceneType)
            {
                case HotFixT_LogicSceneType.E_Login:
                    {
                        ChangeSceneLogic(m_aHotFixLoginSceneLogic);
                    }
                    break;
                case HotFixT_LogicSceneType.E_Lobby:
                    {
                        ChangeSceneLogic(m_aHotFixLobbySceneLogic);
                    }
                    break;
                default:
                     ChangeSceneLogic(m_aHotFixMainGameSceneLogic);
                    break;
            }
        }

        internal void InitSceneByType(int nSceneType)
        {
            HotFixT_LogicSceneType sceneType = (HotFixT_LogicSceneType)nSceneType;
            // Init runs only if the requested type matches the current logic. For example, after
            // switching to the lobby, InitSceneByType with the lobby value runs its Init, while
            // any other value does nothing.
            if (m_aCurSceneLogic!=null&&m_aCurSceneLogic.m_eLogicSceneType == sceneType)//目前是initfightscene处理
            {
                m_aCurSceneLogic.Init();
            }
        }

        internal void OnHandleMessage(MSGProtoBuf obj)
        {
            DoHandleMessage(obj);
        }

        bool bOnHandleMessage(MSGProtoBuf obj,HotFixCmdEnum eType)
        {
            // Returns true only for PlayerLoginS2C.
            if(eType== HotFixCmdEnum.PlayerLoginS2C)
            {
                return true;
            }
            return false;
        }
        internal void OnHandleConnected()
        {
            PlayerLogin_C2S msg = new PlayerLogin_C2S();
            msg.OpenId = Singleton<GameData>.Instance.GetOpenId();
            msg.Pid = Singleton<GameData>.Instance.GetPId();
            msg.ServerId = Singleton<GameData>.Instance.ServerId;
            // The signed string is OpenId, Pid and ServerId concatenated in that order with a
            // fixed suffix. Changing the order or the suffix changes the MD5 sent in Md5Str.
            string md5 = msg.OpenId.ToString() + msg.Pid.ToString() + msg.ServerId.ToString() + "Magic";

            string strMd5 = MyTools.GetMd5ByBytes(Encoding.Default.GetBytes(md5));
            msg.Md5Str = strMd5;

            var arr = HotFixTools.NetMessageToBytes(msg);
            // Sends the serialized request tagged with the PlayerLoginC2S id; the replies come
            // back through DoHandleMessage.
            NetEngine.TcpSocket.Instance.SendMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginC2S, arr);
        }

        internal void OnHandleDisconnect()
        {
            if (m_aCurSceneLogic != null)
            {
                m_aCurSceneLogic.OnHandleDisconnect();
            }
        }

        public void ChangeSceneLogic(HotFixLogicSceneBase a)
        {
            // The type is read before Create runs. It is the value the instance held after its
            // last Create or, on first use, the enum's default.
            if (a != null && a.m_eLogicSceneType != HotFixT_LogicSceneType.E_Fight)
            {
                Cmd_ChangeToFightScene cmd = new Cmd_ChangeToFightScene();
                cmd.bFightScene = false;
                // For any non-fight target, a fight-scene command with bFightScene false is
                // triggered before the old logic is released.
                Singleton<CommandManager>.Instance.VTriggerCommand(cmd);
            }

            if (m_aCurSceneLogic != null)
            {
                // Release on the old logic clears its delay events and listeners. Passing the
                // current logic again releases and recreates the same instance.
                m_aCurSceneLogic.Release();
                m_aCurSceneLogic = null;
            }
            m_aCurSceneLogic = a;
            // Create is skipped for null, which leaves no current logic and makes Tick do nothing.
            if (m_aCurSceneLogic != null)
                m_aCurSceneLogic.Create();
        }

        public void Tick(float deltaTime)
        {
            if (m_aCurSceneLogic != null)
                m_aCurSceneLogic.Tick(deltaTime);
        }

        public void AddNetMessageCallFun()
        {
            // Must stay in step with RemoveNetMessageCallFun so each id registered here is also
            // unregistered there.
            AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginS2C, OnHandleLoginMsg);
            AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginInitSkillS2C, OnHandleLoginInitSkillMsg);
            AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginInitHeroS2C, OnHandleLoginInitHeroMsg);
            AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginInitItemS2C, OnHandleLoginInitItemMsg);
            AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginInitChuanGuanS2C, OnHandleLoginInitChuanguanMsg);
            AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginInitFinishS2C, OnHandleLoginInitFinish);

            AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.ItemUpdateS2C, OnHandleUpdataItem);
            AddHandleMessage((int)Proto.HotFix.HotFixCmdEnum.SkillUpdateS2C, OnHandleUpdataSkill);
        }

        public void RemoveNetMessageCallFun()
        {
            RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginS2C, OnHandleLoginMsg);
            RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginInitSkillS2C, OnHandleLoginInitSkillMsg);
            RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginInitHeroS2C, OnHandleLoginInitHeroMsg);
            RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginInitItemS2C, OnHandleLoginInitItemMsg);
            RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginInitChuanGuanS2C, OnHandleLoginInitChuanguanMsg);
            RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.PlayerLoginInitFinishS2C, OnHandleLoginInitFinish);
            RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.ItemUpdateS2C, OnHandleUpdataItem);
            RemoveHandleMessage((int)Proto.HotFix.HotFixCmdEnum.SkillUpdateS2C, OnHandleUpdataSkill);
        }

        private void OnHandleUpdataSkill(MSGProtoBuf obj)
        {
             SkillUpdate_S2C msg = SkillUpdate_S2C.Parser.ParseFrom(obj.Bytes);
            if (msg.SkillInfoData != null)
            {
                foreach (var item in msg.SkillInfoData)
                {
                    // Stays null when the skill has no talent data, so UpdateSkillData receives
                    // null rather than an empty list in that case.
                    List<KeyValue> ltTalentKeyValue = null;
                    if (item.TalentData != null)
                    {
                        ltTalentKeyValue = new List<KeyValue>();
                        foreach (SubTalentDataVO itemTalent in item.TalentData)
                        {
                            KeyValue a = new KeyValue();
                            // Each talent becomes a key/value pair of talent SN and step.
                            a.m_nKey = itemTalent.NTalentSN;
                            a.m_nValue = itemTalent.NStep;
                            ltTalentKeyValue.Add(a);
                        }
                    }
                    Singleton<GameData>.Instance.UpdateSkillData(item.Sn, item.Lv, item.Num, item.BreakLv,item.SoltNum, item.New, ltTalentKeyValue);
                }
            }
        }

        private void OnHandleUpdataItem(MSGProtoBuf obj)
        {
            Proto.HotFix.ItemUpdate_S2C msg = Proto.HotFix.ItemUpdate_S2C.Parser.ParseFrom(obj.Bytes);
            if (msg.ItemInfoData != null)
            {
                foreach (var item in msg.ItemInfoData)
                {
                    // The item's Id is cast to CommonItemType to pick which kind of item Sn and
                    // Num update.
                    Singleton<GameData>.Instance.UpdateCommoneItem((CommonItemType)item.Id, item.Sn, item.Num);
                }
            }
        }

        void OnHandleLoginMsg(MSGProtoBuf obj)
        {
             Proto.HotFix.PlayerLogin_S2C msg = Proto.HotFix.PlayerLogin_S2C.Parser.ParseFrom(obj.Bytes);
            Debug.Log("OnHandleLoginMsg " + msg.Player.Id.ToString());
            Debug.Log("OnHandleLoginMsg " + msg.Player.Name);

            // Only the gold and diamond counts from the player record are stored; id and name are
            // only logged.
            Singleton<GameData>.Instance.m_aSaveData.nGoldNum = msg.Player.GoldNum;
            Singleton<GameData>.Instance.m_aSaveData.nDiamondNum = msg.Player.DiamondNum;
        }

        void OnHandleLoginInitSkillMsg(MSGProtoBuf msg)
        {
            Proto.HotFix.PlayerInitSkillInfo_S2C rsponse = Proto.HotFix.PlayerInitSkillInfo_S2C.Parser.ParseFrom(msg.Bytes);
            if (rsponse.SkillInfoData != null)
            {
                foreach (Proto.HotFix.SkillInfoVO item in rsponse.SkillInfoData)
                {
                    Singleton<GameData>.Instance.AddSkillByNet(item.Sn, item.Lv, item.Num, item.BreakLv, item.SoltNum);
                    if (item.TalentData != null)
                    {
                        foreach (Proto.HotFix.SubTalentDataVO subitem in item.TalentData)
                        {
                            // Talents are added per skill after the skill itself, with 0 as the
                            // first argument.
                            Singleton<GameData>.Instance.AddTalentToSkill(0, item.Sn, subitem.NTalentSN, subitem.NStep);
                        }
                    }
                }
            }
            if (rsponse.UnLockSkillSN != null)
            {
                Singleton<GameData>.Instance.AddRandomSkill(rsponse.UnLockSkillSN.ToList<int>());
            }
            if (rsponse.Group != null)
            {
                for (int i = 0; i < rsponse.Group.Count; i++)
                {
                    // The group index is the position in the reply; for example, the third group
                    // is stored at index 2.
                    Singleton<GameData>.Instance.AddSkillGroup(i, rsponse.Group[i].SkillId.ToList<int>());
                }
            }

            // CurrGroup is assigned even when no groups arrived.
            Singleton<GameData>.Instance.CurSelectSkillGroupIndxe = rsponse.CurrGroup;
        }

        void OnHandleLoginInitHeroMsg(MSGProtoBuf msg)
        {
            Proto.HotFix.PlayerInitHeroInfo_S2C rsponse = Proto.HotFix.PlayerInitHeroInfo_S2C.Parser.ParseFrom(msg.Bytes);
            Singleton<GameData>.Instance.SelectHeroSN = rsponse.SelectHeroSN;
            if (rsponse.HeroInfoData != null)
            {
                foreach (Proto.HotFix.HeroInfoVO item in rsponse.HeroInfoData)
                {
                    Singleton<GameData>.Instance.InitHero(item.Sn, item.Lv);
                }
            }
        }

        void OnHandleLoginInitItemMsg(MSGProtoBuf msg)
        {
             Proto.HotFix.PlayerInitItemInfo_S2C rsponse = Proto.HotFix.PlayerInitItemInfo_S2C.Parser.ParseFrom(msg.Bytes);
            // The item list is cleared first, so the reply replaces stored items rather than
            // merging with them. An empty reply leaves no items.
            Singleton<GameData>.Instance.m_aSaveData.m_ltItemSaveData.Clear();
            if (rsponse.ItemInfoData != null)
            {
                foreach (Proto.HotFix.ItemInfoVO item in rsponse.ItemInfoData)
                {
                    Singleton<GameData>.Instance.UpdateCommoneItem((CommonItemType)item.Id, item.Sn, item.Num);
                }
            }
        }

        void OnHandleLoginInitChuanguanMsg(MSGProtoBuf msg)
        {
             Proto.HotFix.PlayerInitChuangguanInfo_S2C rsponse = Proto.HotFix.PlayerInitChuangguanInfo_S2C.Parser.ParseFrom(msg.Bytes);
            // An empty list is passed when the reply has no reward data.
            List<int> ltReward = new List<int>();
            if (rsponse.ReceiveRewardData != null)
            {
                ltReward = rsponse.ReceiveRewardData.ToList<int>();
            }

            Singleton<GameData>.Instance.InitChuangguangData(rsponse.MaxMainLv, rsponse.MaxLv, rsponse.MainLv, rsponse.Lv, ltReward);
        }

        void OnHandleLoginInitFinish(MSGProtoBuf msg)
        {
             // The finish message carries nothing used here; it only queues Cmd_NetLogin for the
             // command manager.
             Cmd_NetLogin cmd = new Cmd_NetLogin();
             HotFixSingleton<HotFixCommandManager>.Instance.VQueueCommand(cmd);
        }



    }

}
