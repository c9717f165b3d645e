/*
 * Button that keeps firing onLonClick while it is held. A 0.2-second repeating timer calls Press
 * on each tick; on the fifth tick it switches to 0.06 seconds and marks the long-click guide
 * finished. Releasing, leaving, clicking or re-enabling the button cancels the timer. While the
 * guide is unfinished, quick taps are counted, and a streak of eight opens a tips panel.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Ixberex;
using SydaTia.Game;

/// <summary>
/// 长按按钮的脚本尝试
/// </summary>
namespace UnityEngine.UI
{
    [AddComponentMenu("UI/LongButton", 30)]
    public class LongClickBtn : Button
    {
        private float m_Delay;
        private int m_Count;
        /// <summary>
        /// -1 means no repeat timer is running. OnPointerDown starts a timer only in that state, so
        /// repeated presses never stack timers.
        /// </summary>
        private int m_RepeatTimerID = -1;
        private int m_tempClickCount = 0;
        /// <summary>
        /// Timer that zeroes m_tempClickCount two seconds after the last tap.
        /// </summary>
        private int m_longClickGuideID = -1;

        [System.Serializable]
        /// <summary>
        /// Event delegates triggered on click.
        /// </summary>
        public class LongcClickEvent : UnityEvent
        { }

        [SerializeField]
        private LongcClickEvent m_OnLongClick = new LongcClickEvent();
        
        public LongcClickEvent onLonClick
        {
            get { return m_OnLongClick; }
            set { m_OnLongClick = value; }
        }
        
        private void Press()
        {
            if (onLonClick != null)
                onLonClick.Invoke();
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (m_RepeatTimerID == -1)
            {
                m_Count = 0;
                m_Delay = 0.3f;
                m_RepeatTimerID = TMonoSingleton<Timer>.S.Post2Really(CountTime, 0.2f, -1);
            }
        }

        /// <summary>
        /// Ticks arrive about every 0.2 seconds and each one calls Press, including the fifth. At
        /// the fifth tick (about one second in) the timer is replaced by a 0.06-second one. m_Count
        /// keeps rising past 5 afterwards, so the switch happens only once per hold.
        /// </summary>
        void CountTime(int index)
        {
            m_Count++;
            if (m_Count == 5)
            {
                TMonoSingleton<Timer>.S.Cancel(m_RepeatTimerID);
                CallBack();
                m_RepeatTimerID = TMonoSingleton<Timer>.S.Post2Really(CountTime, 0.06f,-1);
            }
            Press();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            resetTime();
        }
        /// <summary>
        /// Leaving the button stops the repeat the same way a release does.
        /// </summary>
        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            resetTime();
        }

        /// <summary>
        /// A tap fires onLonClick once after the timer reset. Unity also sends a click when a hold
        /// is released over the same button, so a long hold ends with one extra Press.
        /// </summary>
        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            resetTime();
            Press();
            Debug.Log("点击");
            // Each tap restarts the two-second reset timer, so the count reaches 8 only when every
            // tap comes within two seconds of the previous one. The count is not cleared when the
            // tips panel opens, so each further tap in the streak calls OpenTipsPanel again until
            // m_IsLongClickGuide becomes true.
            if (!DataClassHandler<PlayerInfo>.data.m_IsLongClickGuide)
            {
                m_tempClickCount++;
                Debug.Log("连续点击次数为" + m_tempClickCount);
                if (m_tempClickCount >= 8)
                {
                    TMonoSingleton<UIShowControl>.S.OpenTipsPanel(new string[] { TDLanguageTable.Get("LongClick_1"), TDLanguageTable.Get("LongClick_2") }, 
                        new Vector3(28f, 0f, 0f), CallBack);

                }
                TMonoSingleton<Timer>.S.Cancel(m_longClickGuideID);
                m_longClickGuideID = TMonoSingleton<Timer>.S.Post2Really((x) => {
                    m_tempClickCount = 0;
                }, 2f);
            }
            
        }

        /// <summary>
        /// Marks the long-click guide finished. It runs both when a hold reaches its fifth tick and
        /// as the tips panel callback.
        /// </summary>
        private void CallBack()
        {
            DataClassHandler<PlayerInfo>.data.SetLongClickGuideEnd();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            resetTime();
        }

        /// <summary>
        /// Cancels any repeat timer and returns to the idle state (-1) so the next press starts
        /// counting from zero.
        /// </summary>
        public void resetTime()
        {
            TMonoSingleton<Timer>.S.Cancel(m_RepeatTimerID);
            m_RepeatTimerID = -1;
            m_Count = 0;
        }
    }
}
