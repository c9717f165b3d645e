/*
 * Singleton that owns the list of cashier states the game reads by position. InitAsTable builds
 * one new-player entry per table row. CheckNewAreaUpdate instead takes the saved list from
 * PlayerInfo, appends entries for rows added since the save, and then re-initialises every entry
 * as loaded data.
 */
using System.Collections.Generic;
using DG.Tweening;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class CashierInfoHelper : TSingleton<CashierInfoHelper>
    {
        #region SaveData

        private List<CashierInfo> m_CashierInfoList = new List<CashierInfo>();

        #endregion SaveData

        public bool InitAsTable()
        {
            List<TDCashier> dataList = TDCashierTable.dataList;
            bool bDictChanged = false;

            for (int i = 0; i < dataList.Count; ++i)
            {
                TDCashier data = dataList[i];
                AddItem(data);
            }
            return bDictChanged;
        }

        public void CheckNewAreaUpdate()
        {
            // Appends only rows past the saved count. For example, 3 saved entries and 5 table
            // rows appends rows 3 and 4.
            m_CashierInfoList = DataClassHandler<PlayerInfo>.data.GetCashierInfos();
            if (TDCashierTable.dataList.Count > m_CashierInfoList.Count)
            {
                int index = m_CashierInfoList.Count;
                for (int i = index; i < TDCashierTable.dataList.Count; i++)
                {
                    AddItem(TDCashierTable.dataList[i]);
                }
            }
            // Entries appended just above were already seeded by AddItem. This pass runs
            // InitMyself again on them with isNewPlayer false.
            for (int i = 0; i < m_CashierInfoList.Count; i++)
            {
                m_CashierInfoList[i].InitMyself(false);
            }
        }

        protected void AddItem(TDCashier data)
        {
            CashierInfo cashierInfo = new CashierInfo();
            cashierInfo.SetMyID(data.iD);
            cashierInfo.InitMyself(true);
            m_CashierInfoList.Add(cashierInfo);
        }

        #region 对外API

        public List<CashierInfo> GetCashierInfoList()
        {
            if (m_CashierInfoList == null)
            {
                return null;
            }
            return m_CashierInfoList;
        }

        public int GetUnlockCashier()
        {
            int count = 0;
            for (int i = 0; i < m_CashierInfoList.Count; i++)
            {
                if (m_CashierInfoList[i].m_isUnlock)
                {
                    count += 1;
                }
            }
            return count;
        }

        public CashierInfo GetInfoById(int index)
        {
            // Indexes by list position, not by m_ID. An out-of-range index throws.
            return m_CashierInfoList[index];
        }
        #endregion
    }
}
