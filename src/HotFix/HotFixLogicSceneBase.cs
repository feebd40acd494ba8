/*
 * Defines the life cycle shared by scene logic. Create registers command listeners. Init runs once
 * the scene is loaded and sets up the notch-check camera if the scene has one. Release clears
 * delay events before removing the listeners. The remaining hooks do nothing by default.
 */
using UnityEngine;
using NetEngine;

namespace HotFix
{
    public class HotFixLogicSceneBase : HotFixBase
    {
        public HotFixT_LogicSceneType m_eLogicSceneType;

        public override void Release()
        {
            base.Release();
            // Listeners are removed after the base call has cleared pending delay events.
            RemoveMsgReceived();
        }
        public virtual void Create()
        {
            AddMsgReceived();
        }

        public virtual void Init()
        {
            GameObject Checkliuhai_Obj = GameObject.Find("CheckliuhaiCamera");
            if (null != Checkliuhai_Obj)
            {
                Checkliuhai checkCA = Checkliuhai_Obj.GetComponent<Checkliuhai>();

                if (null != checkCA)
                {
                    checkCA.InitView();
                }
            }
        }

        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
        }



        protected virtual void AddMsgReceived()
        {

        }

        protected virtual void RemoveMsgReceived()
        {

        }

        public virtual void OnLevelLoaded()
        {

        }

        internal virtual void OnHandleConnected()
        {
        }

        internal virtual void OnHandleDisconnect()
        {
        }

        internal virtual bool bOnHandleMessage(MSGProtoBuf obj, Proto.HotFix.HotFixCmdEnum eType)
        {
            return false;
        }
    }

}
