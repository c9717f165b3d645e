/*
 * Keeps the list of UpgradeInfo records, one per TDUpgradeItemTable row matched by position, and
 * computes the coin earning rate from it. InitAsTable builds the list fresh from the table.
 * CheckNewAreaUpdate instead takes the list from saved PlayerInfo data and appends records for
 * rows added since the save.
 */
using SydaTia.Game;
using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class UpgradeInfoHelper : TSingleton<UpgradeInfoHelper>
    {
        // 存放存档数据
        private List<UpgradeInfo> m_UpgradeInfoList = new List<UpgradeInfo>();
        private Dictionary<string, UpgradeHandler> m_UpgradeHandlerMap = new Dictionary<string, UpgradeHandler>();

        public UpgradeInfoHelper()
        {

        }
        public bool InitAsTable()
        {
            List<TDUpgradeItem> itemList = TDUpgradeItemTable.dataList;

            bool isChanged = false;

            // 使用位置约定数据
            for (int i = 0; i < itemList.Count; i++)
            {
                // 当配置表和存档数据都被拆分出来的时候，存档数据在初始化配置表的时候就会被初始化
                AddItem(itemList[i]); // 初始化存档
               
            }
            return isChanged;
        }
        
        public void CheckNewAreaUpdate()
        {
            m_UpgradeInfoList = DataClassHandler<PlayerInfo>.data.GetUpgradeInfos();
            List<TDUpgradeItem> itemList = TDUpgradeItemTable.dataList;
            if (TDUpgradeItemTable.dataList.Count > m_UpgradeInfoList.Count)
            {
                // Rows are matched by index: with 5 saved records and 7 table rows, rows 5 and 6
                // get new records.
                for (int i = m_UpgradeInfoList.Count; i < TDUpgradeItemTable.dataList.Count; i++)
                {
                    AddItem(itemList[i]); // 初始化存档               
                }
            }

        }

        public UpgradeHandler GetHandlerByKey(string key)
        {
            UpgradeHandler handler;
            if (m_UpgradeHandlerMap.TryGetValue(key, out handler))
                return handler;

            return null;
        }

        protected void AddItem(TDUpgradeItem data)
        {
            UpgradeInfo info = new UpgradeInfo();
            info.SetItemID(data.id);
            // New records are initialized with true, while SetUpgradeInfodata re-initializes saved
            // ones with false.
            info.Init(true);
            m_UpgradeInfoList.Add(info);
        }

        public List<UpgradeInfo> GetUpgradeInfoList()
        {
            if (m_UpgradeInfoList == null)
            {
                return null;
            }
            return m_UpgradeInfoList;
        }

        /// <summary>
        /// index is a list position, not an item id; an out-of-range value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public UpgradeInfo GetInfoById( int index)
        {
            return m_UpgradeInfoList [index];
        }

        public void SetUpgradeInfodata()
        {
            // Works on the list returned by PlayerInfo, not on m_UpgradeInfoList.
            for (int i = 0; i < DataClassHandler<PlayerInfo>.data.GetUpgradeInfos().Count; i++)
            {
                DataClassHandler<PlayerInfo>.data.GetUpgradeInfos()[i].Init(false);
            }
        }
        // 通过读取本地存储的餐厅解锁情况，获得获取金币效率
        public BigInteger GetEarnProfit()
        {
            BigInteger profit = new BigInteger(0);
            for(int i=0;i<m_UpgradeInfoList.Count;i++)
            {
                if(m_UpgradeInfoList[i].m_IsUnLock)
                 profit += m_UpgradeInfoList[i].GetAllPrice();
            }
            double guestsPerSecond = 0;
            double baseRate = 0;
            // Throughput is the summed people-per-second of the first GetUnlockCashier cashiers,
            // then limited to the guest table rate.
            for (int i=0;i<TSingleton<CashierInfoHelper>.S.GetUnlockCashier();i++)
            {
                guestsPerSecond += TSingleton<CashierInfoHelper>.S.GetInfoById(i).m_PeoplePerS;
            }
            
            //能接待的客人数
            if (DataClassHandler<PlayerInfo>.data.m_GuestLevel < TDGuestTable.count)
            {
                baseRate = TDGuestTable.GetData(DataClassHandler<PlayerInfo>.data.m_GuestLevel-1).num;
            }
            else
            {
                baseRate = TDGuestTable.GetData(TDGuestTable.count-1).num;
            }
            guestsPerSecond = baseRate<guestsPerSecond? baseRate:guestsPerSecond;

            // Scaling both sides by 100 keeps two decimals of the rate in integer math. For
            // example, profit 1000, rate min(3.5, 3) = 3 and main level 2 give 1000 * 300 / 200 =
            // 1500. Multiplying first means the division truncates only once.
            profit = profit * (int)(guestsPerSecond*100) / (DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel()*100);

            return profit;
        }

        public void EquipChefByIndexStar(int index,int Pos,int Star)
        {
            // Both chef methods index the list by position; the two slots are read back as Chef1
            // and Chef2.
            m_UpgradeInfoList [index].EquipChef(Pos, Star);
        }

        public int[] GetChefByRestaurantID(int index )
        {
            return new int[]{ m_UpgradeInfoList [index].Chef1,m_UpgradeInfoList[index].Chef2 };
        }

    }
}
