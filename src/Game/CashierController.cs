/*
 * Runs the six cashier slots of a restaurant. It turns on the cashiers that the save data marks as
 * unlocked and picks a random unlocked cashier that still has queue room. It also shows the
 * cashier level-up button only when some cashier upgrade or the next unlock is affordable. Init
 * must run first, because it sets the unlocked count that every other method reads and registers
 * the button refresh on OnRefreshCashierLevelUpButton events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class CashierController : TMonoSingleton<CashierController>
    {
        /// <summary>
        /// Scratch value that the button refresh reuses for each price it compares against the
        /// player's gold.
        /// </summary>
        private BigInteger m_Price = 0;
        [SerializeField] private List<Cashier> m_CashierList;
        private int m_UnlockCashierCount;

        [SerializeField] private Button m_CashierLevelUpButton;
        public void Init()
        {
            // Six slots are assumed throughout, so m_CashierList must hold at least six entries.
            for (int i = 0; i < 6; i++)
            {
                m_CashierList[i].gameObject.SetActive(false);
            }
            m_UnlockCashierCount = TSingleton<CashierInfoHelper>.S.GetUnlockCashier();
            for (int i = 0; i < m_UnlockCashierCount; i++)
            {
                m_CashierList[i].gameObject.SetActive(true);
                m_CashierList[i].Init();
            }
            // Locked cashiers still get Init while hidden, so UnlockNewCashier only has to switch
            // them on.
            for (int i = m_UnlockCashierCount; i < 6; i++)
            {
                m_CashierList[i].gameObject.SetActive(false);
                m_CashierList[i].Init();
            }
            m_CashierLevelUpButton.onClick.AddListener(OnCashierLevelUpButtonClick);
            TSingleton<EventSystem>.S.Register(EventID.OnRefreshCashierLevelUpButton, OnRefreshCashierLevelUpButton);
            // Runs the refresh once so the button matches the current gold before any refresh
            // event arrives.
            OnRefreshCashierLevelUpButton(0);
        }

        public void UnlockNewCashier(int index)
        {
            // The count goes up by one whatever index is passed, while the random pick and the
            // button refresh only read the first m_UnlockCashierCount entries.
            m_UnlockCashierCount++;
            m_CashierList[index].gameObject.SetActive(true);
            m_CashierList[index].Init();
        }
        public void UpdateCashierMenCountByIndex(int index)
        {

        }
        public Cashier GetCanSequenceCashier()
        {
            Cashier cashier;
            int tryCount = 0;
            // Draws random unlocked cashiers until one has queue room. After ten draws it returns
            // the last pick even if that queue is full, so callers can still receive a full
            // cashier.
            do
            {
                tryCount++;
                cashier = m_CashierList[RandomHelper.Range(0, m_UnlockCashierCount)];
                if (tryCount >= 10)
                {
                    break;
                }
            } while (cashier.GetIsSequenceFull() && tryCount < 10);
            return cashier;
        }
        private void OnCashierLevelUpButtonClick()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CashierPanel);
        }
        private void OnRefreshCashierLevelUpButton(int key, params object[] param)
        {
            // During rebirth count 1, the button stays hidden until upgrade item 0 reaches level
            // 5, whatever the player's gold.
            if (TSingleton<UpgradeInfoHelper>.S.GetInfoById(0).GetItemLevel() < 5 && DataClassHandler<PlayerInfo>.data.m_ReBornCount == 1)
            {
                m_CashierLevelUpButton.gameObject.SetActive(false);
                return;
            }
            // The button shows as soon as any one unlocked cashier's upgrade price is within the
            // player's gold.
            for (int i = 0; i < m_UnlockCashierCount; i++)
            {
                m_Price = new BigInteger(m_CashierList[i].GetCashierInfo().m_UpgradePrice);
                if (m_Price <= DataClassHandler<PlayerInfo>.data.GetGoldCount())
                {
                    m_CashierLevelUpButton.gameObject.SetActive(true);
                    return;
                }
            }
            // When fewer than six are unlocked, the next locked cashier also counts. For example,
            // with three unlocked it checks entry 3, and both its unlock price and its level limit
            // must be met.
            if (m_UnlockCashierCount != 6)
            {
                m_Price = new BigInteger(m_CashierList[m_UnlockCashierCount].GetCashierInfo().m_UnlockPrice);

                if (m_Price <= DataClassHandler<PlayerInfo>.data.GetGoldCount() && DataClassHandler<PlayerInfo>.data.m_Level >= m_CashierList[m_UnlockCashierCount].GetCashierInfo().m_levelLimit)
                {
                    m_CashierLevelUpButton.gameObject.SetActive(true);
                    return;
                }
            }
            m_CashierLevelUpButton.gameObject.SetActive(false);

        }

        public void Pay()
        {

        }
    }
}
