/*
 * Guide trigger that, on every money refresh event, tells the guide listener whether the current
 * panel allows guiding and whether the player's gold covers the price of upgrade info 0. Start and
 * Stop set and clear the listener and add and remove the event subscription.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia
{
	namespace Game
    {
        public class RestaurantUpTrigger : ITrigger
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

                    // The comparison is >=, so gold exactly equal to the price already counts as
                    // ready. The price is read again on each check.
                    if (DataClassHandler<PlayerInfo>.data.GetGoldCount() >= TSingleton<UpgradeInfoHelper>.S.GetInfoById(0).GetPrice())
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
