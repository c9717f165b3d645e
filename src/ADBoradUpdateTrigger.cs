/*
 * Guide trigger that, on each money refresh event, tells the guide listener whether the current
 * panel allows guiding and whether the player's gold covers the cost in the guest table row one
 * below m_GuestLevel. Start stores the listener and subscribes, and Stop clears it and
 * unsubscribes, so the two are used as a pair.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia
{
	namespace Game
    {
        public class ADBoradUpdateTrigger : ITrigger
        {
            private Action<bool, ITrigger> m_Listener;

            public bool isReady
            {
                get
                {
                    if (TMonoSingleton<UIShowControl>.S.CheckPanelShowIsGuide() == false)
                    {
                        return false;
                    }

                    // Gold is compared as a BigInteger against the table cost, which is converted
                    // first. For m_GuestLevel 3 the cost comes from GetData(2).
                    if (DataClassHandler<PlayerInfo>.data.GetGoldCount() >= new BigInteger(TDGuestTable.GetData(DataClassHandler<PlayerInfo>.data.m_GuestLevel-1).cost))
                    {
                        return true;
                    }
                    return false;
                }
            }

            public void SetParam(object[] param)
            {

            }

            public void Start(Action<bool, ITrigger> l)
            {
                m_Listener = l;
                TSingleton<EventSystem>.S.Register<EventID>(EventID.OnMoneyRefresh, OnEventListerner);
            }

            public void Stop()
            {
                m_Listener = null;
                TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnMoneyRefresh, OnEventListerner);
            }

            void OnEventListerner(int key, params object[] args)
            {
                Log.i("广告牌引导开始");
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
