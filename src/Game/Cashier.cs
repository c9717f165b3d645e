using System;
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One cash desk: a paying spot at the counter and a queue of fixed spots. The guest at the
    /// counter pays after the desk's load time, then the first queued guest steps up.
    /// </summary>
    public class Cashier : MonoBehaviour
    {
        [SerializeField]
        private Transform m_PayingPosition;

        [SerializeField]
        private List<Transform> m_SequencePositionList;

        private int m_Index;

        // The guest walking to or standing at the counter; null while the counter is free.
        private Man m_PayingMan;

        private List<Man> m_SequenceMenList = new List<Man>();

        private int m_PayTimerId = -1;

        /// <summary>
        /// The desk's place among the controller's desks is its CashierInfo id. Init also empties
        /// the counter and the queue, since a rebirth recycles every guest before it runs.
        /// </summary>
        public void Init()
        {
            m_Index = Array.IndexOf(CashierController.S.GetComponentsInChildren<Cashier>(true), this);
            if (m_PayTimerId != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_PayTimerId);
                m_PayTimerId = -1;
            }
            m_PayingMan = null;
            m_SequenceMenList.Clear();
        }

        public CashierInfo GetCashierInfo()
        {
            return TSingleton<CashierInfoHelper>.S.GetInfoById(m_Index);
        }

        public bool GetIsSequenceFull()
        {
            return m_SequenceMenList.Count >= m_SequencePositionList.Count;
        }

        public bool GetIsManPaying()
        {
            return m_PayingMan != null;
        }

        /// <summary>
        /// A free counter takes the guest at once; otherwise he joins the end of the queue. Returns
        /// the spot he walks to.
        /// </summary>
        public Vector3 NewMenSequence(Man man)
        {
            if (m_PayingMan == null)
            {
                m_PayingMan = man;
                return GetPayingPosition();
            }
            m_SequenceMenList.Add(man);
            return m_SequencePositionList[m_SequenceMenList.Count - 1].position;
        }

        public Vector3 GetPayingPosition()
        {
            return m_PayingPosition.position;
        }

        /// <summary>
        /// The guest at the counter pays after GetLoadTime seconds of scaled time, the next guest
        /// steps up, and the bill is credited. The booster's cashier rate shortens the wait and its
        /// food rate multiplies the bill, truncated to hundredths like the other rates.
        /// </summary>
        public void ManGoPaying(PayingState state, BigInteger price)
        {
            PlayerInfo player = DataClassHandler<PlayerInfo>.data;
            m_PayTimerId = TMonoSingleton<Timer>.S.Post2Scale((x) =>
            {
                m_PayTimerId = -1;
                Man man = m_PayingMan;
                m_PayingMan = null;
                man.FinishPaying();
                NextManGoPaying();
                player.AddGoldCount(price * (BigInteger)(int)(player.m_FoodRate * 100) / (BigInteger)100);
            }, (float)(GetCashierInfo().GetLoadTime() / player.m_CashierRate));
        }

        /// <summary>
        /// The first queued guest walks to the counter and everyone behind him moves up one spot.
        /// </summary>
        private void NextManGoPaying()
        {
            if (m_SequenceMenList.Count == 0)
            {
                return;
            }
            m_PayingMan = m_SequenceMenList[0];
            m_SequenceMenList.RemoveAt(0);
            m_PayingMan.GoPaying();
            for (int i = 0; i < m_SequenceMenList.Count; i++)
            {
                m_SequenceMenList[i].SetNewTargetPosition(m_SequencePositionList[i].position);
            }
        }
    }
}
