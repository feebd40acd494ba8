/*
 * Runs timed callbacks and a per-frame update hook for subclasses. Tick counts down queued delay
 * events, fires those that reach zero, then calls the overridable UpdateTick. New events first go
 * to a cache list, which is merged only at the end of each countdown pass, so an event added
 * inside a callback is never touched by the loop in progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix
{
    public class HotFixBase
    {
        public List<DelayTimeData> ltDelayTimeData = new List<DelayTimeData>();
        /// <summary>
        /// Holds events added since the last countdown pass. They start counting on the Tick after
        /// the one that merges them.
        /// </summary>
        public List<DelayTimeData> ltCacheDelayTimeData = new List<DelayTimeData>();
        private List<DelayTimeData> ltDelDelayTimeData = new List<DelayTimeData>();

        public class DelayTimeData
        {
            public Action<object> OnDelayTimeEvent;
            public float fTime;
            public object ags;
            public string OnDelayTimeName = "";
        }

        public void Tick(float deltaTime)
        {
            DelayTimeTick(deltaTime);
            UpdateTick(deltaTime);
        }

        public virtual void UpdateTick(float deltaTime)
        {

        }

        public void AddDelayTimeEvent(Action<object> callback, float fTime, object ags = null)
        {
            DelayTimeData a = new DelayTimeData();
            a.OnDelayTimeEvent = callback;
            a.fTime = fTime;
            a.ags = ags;
            // The callback's method name is the key DelOneDelayTimeEvent matches on, so callbacks
            // with the same method name share one key.
            a.OnDelayTimeName = callback.Method.Name;
            ltCacheDelayTimeData.Add(a);
        }

        public void DelOneDelayTimeEvent(string strCallBackName)
        {
            DelayTimeData a = ltDelayTimeData.Find(d => d.OnDelayTimeName == strCallBackName);
            if (a != null)
            {
                a.ags = null;
                ltDelayTimeData.Remove(a);
            }

            DelayTimeData b = ltCacheDelayTimeData.Find(d => d.OnDelayTimeName == strCallBackName);
            if (b != null)
            {
                b.ags = null;
                ltCacheDelayTimeData.Remove(b);
            }
        }

        public void DelAllDelayTimeEvent()
        {
            ltDelayTimeData.Clear();
            ltCacheDelayTimeData.Clear();
        }

        private void DelayTimeTick(float deltaTime)
        {
            ltDelDelayTimeData.Clear();
            for (int i = 0; i < ltDelayTimeData.Count; ++i)
            {
                DelayTimeData dalayTimeData = ltDelayTimeData[i];
                // Example: an event added between Ticks with fTime 1.0, ticked at 0.5. The first
                // Tick only merges it, the second leaves 0.5, and the third reaches 0 and fires
                // it.
                dalayTimeData.fTime -= deltaTime;
                if (dalayTimeData.fTime <= 0)
                {
                    dalayTimeData.OnDelayTimeEvent?.Invoke(dalayTimeData.ags);
                    ltDelDelayTimeData.Add(dalayTimeData);
                }
            }

            // Finished entries are removed only after the first loop, so its indices stay valid
            // while it runs.
            for (int j = 0; j < ltDelDelayTimeData.Count; ++j)
            {
                ltDelayTimeData.Remove(ltDelDelayTimeData[j]);
            }

            ltDelayTimeData.AddRange(ltCacheDelayTimeData);
            ltCacheDelayTimeData.Clear();
        }

        public virtual void Release()
        {
            DelAllDelayTimeEvent();
        }
    }
}
