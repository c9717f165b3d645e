/*
 * Guide trigger that listens for the chef-guide-start event, the same event ChefMergeTrigger uses.
 * It tells the listener whether the current panel allows guiding. Start and Stop pair the listener
 * assignment with the event subscription.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia
{
	namespace Game
    {
        public class TouchPeopleTrigger : ITrigger
        {
            private Action<bool, ITrigger> m_Listener;

            public bool isReady
            {
                get
                {
                    // Only CheckPanelShowIsGuide decides readiness, with no gold, panel or timer
                    // condition. Each event therefore reports that check's result directly.
                    if (TMonoSingleton<UIShowControl>.S.CheckPanelShowIsGuide() == false)
                    {
                        return false;
                    }
                    return true;
                }
            }

            public void SetParam(object[] param)
            {

            }

            public void Start(Action<bool, ITrigger> l)
            {
                m_Listener = l;
                TSingleton<EventSystem>.S.Register<EventID>(EventID.OnChefGuideStart, OnEventListerner);
            }

            public void Stop()
            {
                m_Listener = null;
                TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnChefGuideStart, OnEventListerner);
            }

            void OnEventListerner(int key, params object[] args)
            {
                if (isReady)
                {
                    m_Listener(true, this);
                }
                else
                {
                    m_Listener(false, this);
                }
            }
        }
    }
}
