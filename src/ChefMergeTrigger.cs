/*
 * Guide trigger for the chef guide. On the chef-guide-start event it tells the listener whether
 * the cook management panel is open with no blocking panel. It checks at once, or, when SetParam
 * set a delay, from timer callbacks once enough ticks have passed. time and TimeCount are the
 * state shared by the handler, the timer callback and isReady.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia
{
    namespace Game
    {
        public class ChefMergeTrigger : ITrigger
        {
            /// <summary>
            /// Delay in ticks, read by SetParam. The default of 0 makes the check run as soon as
            /// the event arrives.
            /// </summary>
            private int time;

            /// <summary>
            /// Ticks since the latest event. It is -1 before the first event and is reset to 0 by
            /// each one.
            /// </summary>
            private int TimeCount = -1;

            public bool isReady
            {
                get
                {
                    // Never ready once m_ReBornCount reaches 2, nor while any of the four panels
                    // checked next is open.
                    if (DataClassHandler<PlayerInfo>.data.m_ReBornCount >= 2)
                    {
                        return false;
                    }

                    if (TMonoSingleton<UIMgr>.S.FindPanel(UIID.UpgradeFloatPanel) != null)
                    {
                        return false;
                    }

                    if (TMonoSingleton<UIMgr>.S.FindPanel(UIID.BandPanel) != null)
                    {
                        return false;
                    }

                    if (TMonoSingleton<UIMgr>.S.FindPanel(UIID.OfflinePanel) != null)
                    {
                        return false;
                    }
                    if (TMonoSingleton<UIMgr>.S.FindPanel(UIID.VipBonusPanel) != null)
                    {
                        return false;
                    }


                    // With a delay the countdown must also be done. For time 3 the count check
                    // passes from the third timer callback after the event, and it still needs the
                    // cook management panel open.
                    if (time > 0)
                    {
                        if (TimeCount >= time)
                        {
                            if (TMonoSingleton<UIMgr>.S.FindPanel(UIID.CookManagePanel) != null)
                            {
                                return true;
                            }
                            return false;
                        }
                        return false;
                    }
                    else
                    {
                        if (TMonoSingleton<UIMgr>.S.FindPanel(UIID.CookManagePanel) != null)
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }

            public void SetParam(object[] param)
            {
                // Only the first element is read, as a string. An empty array keeps the current
                // delay, and non-numeric text makes Int32.Parse throw.
                if (param.Length > 0)
                {
                    time = Int32.Parse((string)param[0]);
                }
            }
            private Action<bool, ITrigger> m_Listener;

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
                TimeCount = 0;
                // An event without arguments takes the immediate branch even when a delay is set.
                // TimeCount is then 0, so for any time above 0 isReady is false and false is
                // reported.
                if (time > 0 && args.Length > 0)
                {
                    Log.i("延迟引导22222");
                    // Each callback adds one to TimeCount and signals only when ready. This path
                    // never reports false, and nothing once Stop has cleared the listener.
                    TMonoSingleton<Timer>.S.Post2Really((x) =>
                    {
                        TimeCount++;
                        if (isReady && m_Listener != null)
                        {
                            m_Listener(true, this);
                        }
                    }, 1, time);
                }
                else
                {
                    if (isReady)
                    {
                        Log.i("厨师引导开始");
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
}
