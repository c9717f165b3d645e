/*
 * Guide trigger that, after each guide-next-refresh event, covers the screen with the mask panel
 * and counts timer ticks until Times is reached. It then notifies the listener, resets the count
 * and closes the mask. SetParam sets Times, and Start and Stop subscribe and unsubscribe the
 * handler while setting or clearing the listener.
 */
using System;
using UnityEngine;
using Ixberex;
using DG.Tweening;
namespace SydaTia
{
    namespace Game
    {
        public class DelayTrigger : ITrigger
        {
            private int Count = 0;

            private int Times = 2;

            private int TimeIndex = -1;

            public bool isReady
            {
                get
                {
                    if (Count>=Times)
                    {
                        return true;
                    }
                    return false;
                }
            }


            /// <summary>
            /// Builds the key for a guide id by formatting the id into the pattern, so guide 5
            /// gives "guidekey_5".
            /// </summary>
            public static string GetLastKeyStepKey(int guideID)
            {
                return String.Format("guidekey_{0}", guideID);
            }

            public void SetParam(object[] param)
            {
                // Reads Times from the first element as a string. Without parameters it stays 2,
                // and non-numeric text makes Int32.Parse throw.
                if (param.Length > 0)
                {
                    Times = Int32.Parse((string)param[0]);
                }
            }
            private Action<bool, ITrigger> m_Listener;

            public void Start(Action<bool, ITrigger> l)
            {
                m_Listener = l;
                TSingleton<EventSystem>.S.Register<EventID>(EventID.OnGuideNextRefresh, OnEventListerner);
            }

            public void Stop()
            {
                m_Listener = null;
                TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnGuideNextRefresh, OnEventListerner);
            }

            void OnEventListerner(int key, params object[] args)
            {
                Log.i("开始延迟引导");
                TMonoSingleton<UIMgr>.S.OpenTopPanel(EngineUI.MaskPanel);
                // The timer repeats (-1) until it is cancelled on readiness, so its handle is kept
                // in TimeIndex; a timer still running from an earlier event is cancelled first.
                TMonoSingleton<Timer>.S.Cancel(TimeIndex);
                TimeIndex = TMonoSingleton<Timer>.S.Post2Really((x) =>
                {
                    // Count is reset only on readiness, so ticks counted by a timer that a newer
                    // event cancelled carry over. With Times 2 and no carry-over, the second tick
                    // fires.
                    Count++;
                    if (isReady)
                    {
                        TMonoSingleton<Timer>.S.Cancel(TimeIndex);
                        Log.i("延迟引导正式开始");
                        if (m_Listener!=null)
                        {
                            m_Listener(true, this);
                        }

                        Count = 0;
                        TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(EngineUI.MaskPanel);
                    }
                }, 1,-1);
            }
        }
    }
}
