/*
 * Base view over an existing Transform. The constructor stores the Transform and calls
 * InitLoadSucceeObj so subclasses can bind their children. Open activates the object and runs the
 * Init hook on every open. Close cancels pending delay events and deactivates it. Release closes
 * it. Find searches by name under this view's root by default.
 */
using UnityEngine;

namespace HotFix
{
    //UI的公共类，控制开关等操作  Transform m_aObj 
    public class HotFixUICom : HotFixBase
    {
		public  Transform m_aObj;

        protected bool m_bOpen;

        public bool IsOpen
        {
            get { return m_bOpen; }
        }

        public HotFixUICom(Transform aTran)
        {
            this.m_aObj = aTran;

            // The virtual call runs the subclass override before the subclass constructor body, so
            // the override can use m_aObj but not values set in that body.
            this.InitLoadSucceeObj();
        }

        protected virtual void InitLoadSucceeObj()
        {

        }

        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
        }

        public void Open()
        {
           this.m_aObj.gameObject.SetActive(true);
            m_bOpen = true;
            // Init runs on every Open, after activation, so setup placed there repeats each time
            // the view is shown.
            this.Init();
        }

        protected virtual void Init()
        {
            

        }

        public virtual void Close()
        {
            // Pending delayed callbacks are cancelled first, so none of them fire on the hidden
            // view.
            DelAllDelayTimeEvent();
            this.m_aObj.gameObject.SetActive(false);
            m_bOpen = false;
        }

        public override void Release()
        {
            base.Release();
            // Close runs after base.Release, so a released view is also left inactive and marked
            // closed.
            this.Close();
        }

        

        /// <summary>
        /// 查找指定名称对象
        /// </summary>
        /// <param name="aTransform">相对节点，默认相对UI控制器对象</param>
        /// <param name="strName"></param>
        /// <returns></returns>
        public Transform Find(string strName, Transform aTransform = null)
        {
            // When there is no root object, the result is null instead of an exception.
            if(null== this.m_aObj)
            {
                return null;
            }
            if (aTransform == null)
            {
                aTransform = this.m_aObj.transform;
            }
            return MyTools.FindChildByName(aTransform, strName);
        }

       



    }
}
