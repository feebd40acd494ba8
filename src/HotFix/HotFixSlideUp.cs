/*
 * Pop-up text or sprites that slide up and then disappear. SetData queues a request and opens the
 * window. Each tick, UpdateTick spawns at most one queued item once cTime, reset from totalTime,
 * runs out. Tween loads the prefab, places it at the window's position under the given parent,
 * fills in the payload, plays its tween and schedules destruction. UpdateTick then counts each
 * spawned object down and destroys it when its time reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace HotFix
{
    public class SlideUPData
    {
        public string strPath;//sourc prefab
        public gameObjectType type;
        public object m_aData;
        public Transform m_aParentTransform;
    }
    public class DeleteSlideUPData
    {
        public GameObject m_aGameObject;
        /// <summary>
        /// Seconds left before the spawned object is destroyed; UpdateTick subtracts deltaTime each
        /// tick.
        /// </summary>
        public float m_aDelTime = 2;//销毁时间
    }
    public class HotFixSlideUp : HotFixUIBase
    {
        public Queue<SlideUPData> m_aPath = new Queue<SlideUPData>();

        /// <summary>
        /// Countdown to the next spawn. It starts at 0.2, so the first item appears about 0.2 s
        /// after queueing. At 0.05 s per frame, that is one spawn every four frames.
        /// </summary>
        public float cTime = 0.2f;
        public float totalTime = 0.2f;


        public List<DeleteSlideUPData> m_aDelSlideUp = new List<DeleteSlideUPData>();
        /// <summary>
        /// Collects expired entries so that they are removed after the scan, not during it; it is
        /// cleared every tick.
        /// </summary>
        List<DeleteSlideUPData> dDeleteSlideUPData = new List<DeleteSlideUPData>();
        public void SetData(object temp, gameObjectType nType, Transform m_aParentTransform = null)
        {
            Debug.Log("SetData");
            SlideUPData data = new SlideUPData();
            // The path is fixed at queue time. Only the text type has a prefab path; image and any
            // other type get null.
            data.strPath = GetPathByType((int)nType);
            data.m_aData = temp;
            data.type = nType;
            data.m_aParentTransform = m_aParentTransform;

            this.m_aPath.Enqueue(data);

            Open();
        }
        public override void Open()
        {
            base.Open();
        }

        string GetPathByType(int nType)
        {
            switch ((gameObjectType)nType)
            {
                case gameObjectType.text:
                    return "Assets/Art/pgbundle/UI/package_skillui/Text.prefab";
                case gameObjectType.image:
                default:
                    return null;
            }
        }
        public override void UpdateTick(float deltaTime)
        {
            base.UpdateTick(deltaTime);
            if (m_aPath.Count > 0)
            {
                // The timer runs only while requests are waiting, so an idle window does not build
                // up credit for later.
                cTime -= deltaTime;
                if (cTime <= 0)
                {
                    cTime = totalTime;
                    Tween();
                }
            }
            if (m_aDelSlideUp.Count > 0)
            {
                for (int i = 0; i < m_aDelSlideUp.Count; i++)
                {
                    m_aDelSlideUp[i].m_aDelTime -= deltaTime;
                    if (m_aDelSlideUp[i].m_aDelTime <= 0)
                    {
                        dDeleteSlideUPData.Add(m_aDelSlideUp[i]);
                    }
                }
            }
            foreach (DeleteSlideUPData delete in dDeleteSlideUPData)
            {

                DElete(delete.m_aGameObject);
                m_aDelSlideUp.Remove(delete);
            }
            dDeleteSlideUPData.Clear();

        }
        public void Tween()
        {
            // The request is dequeued before loading, so a load that returns null discards it.
            SlideUPData data = m_aPath.Dequeue();
            GameObject aObject = Singleton<ResouceLoadManager>.Instance.LoadObj(data.strPath);
            if (aObject == null) { return; }
            // A null parent puts the object at the scene root, and the world position below still
            // places it on the window.
            aObject.transform.SetParent(data.m_aParentTransform);
            aObject.transform.position = m_aUIObj.transform.position;
            aObject.transform.localScale = Vector3.one;
            switch (data.type)
            {
                case gameObjectType.text:
                    // The payload must be a string for text and a Sprite for image, or the cast
                    // throws.
                    aObject.GetComponent<Text>().text = (string)data.m_aData;
                    break;
                case gameObjectType.image:
                    aObject.GetComponent<Image>().sprite = (Sprite)data.m_aData;
                    break;
            }

            TweenPlayer.PlayTween(aObject);
            DeleteSlideUPData deleteSlideUPData = new DeleteSlideUPData();
            deleteSlideUPData.m_aGameObject = aObject;
            m_aDelSlideUp.Add(deleteSlideUPData);
        }

        void DElete(GameObject b)
        {
            Singleton<ResouceLoadManager>.Instance.DestroyObj(b.transform);
        }

        public override void Init()
        {
            base.Init();
            // Sets the window level and resolves the prefab path through the UI manager under the
            // key "hotfixslideup".
            this.m_eLevel = HotFixE_UIWindow_Level.E_UIWindow_Level_Menu;
            UI_PATH = HotFixSingleton<HotFixUIManager>.Instance.GetUIPath("hotfixslideup");
        }

    }
}
