/*
 * Loads the cashier_unlock table into TDCashierUnlock rows, each holding an ID, a level, a cost
 * string and a level limit, and serves them by ID. TDCashierUnlockTable.Parse clears its shared
 * static dictionary and list, then reads each row through ReadRow using the column map built from
 * GetFieldHeadIndex. OnAddRow stores only rows whose ID is new.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class TDCashierUnlock
    {
        private EInt m_ID = 0;
        public int iD { get { return m_ID; } }
        private EInt m_Level = 0;
        public int level { get { return m_Level; } }
        private string m_Cost;
        public string cost { get { return m_Cost; } }
        private EInt m_LevelLimit = 0;
        public int levelLimit { get { return m_LevelLimit; } }
        public void Reset()
        {
        }
        /// <summary>
        /// Reads columns by mapped number, not by position: filedIndex turns each field position
        /// from MoreFieldOnRow into 0–3, and any other value gets no Read call. Cost is read as a
        /// string and the other three columns as ints.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while((field = dataR.MoreFieldOnRow()) != -1) {
                switch(filedIndex[field])
                {
                    case 0:
                    {
                        m_ID = dataR.ReadInt();
                        break;
                    }
                    case 1:
                    {
                        m_Level = dataR.ReadInt();
                        break;
                    }
                    case 2:
                    {
                        m_Cost = dataR.ReadString();
                        break;
                    }
                    case 3:
                    {
                        m_LevelLimit = dataR.ReadInt();
                        break;
                    }
                default: break;
                }
            }
        }
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            return new Dictionary<string, int>{
                { "ID", 0 },
                { "Level", 1 },
                { "Cost", 2 },
                { "LevelLimit", 3 },
            };
        }
    }
    public static class TDCashierUnlockTable
    {
        /// <summary>
        /// Pairs Parse with the table name cashier_unlock.
        /// </summary>
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "cashier_unlock");
        static Dictionary<int, TDCashierUnlock> m_DataCache = new Dictionary<int, TDCashierUnlock>();
        static List<TDCashierUnlock> m_DataList = new List<TDCashierUnlock>();
        static void CompleteRowAdd(TDCashierUnlock tdData)
        {
        }
        public static TDTableMetaData metaData { get { return m_MetaData; } }
        public static void Parse(byte[] fileData)
        {
            // Both collections are emptied before reading, so parsing a file with no rows leaves
            // the table empty and GetData returning null for every key.
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int lineCount = dataR.GetRowCount();
            int[] arrField = dataR.GetFieldIndex(TDCashierUnlock.GetFieldHeadIndex());
            for (int i = 0; i < lineCount; i++) {
                TDCashierUnlock memberInstance = new TDCashierUnlock();
                memberInstance.ReadRow(dataR, arrField);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Log.i(string.Format("Parse Success TDCashierUnlock"));
        }
        /// <summary>
        /// Keeps the first row for each ID. A later row with the same ID logs an error and is left
        /// out of both GetData and dataList.
        /// </summary>
        private static void OnAddRow(TDCashierUnlock memberInstance)
        {
            int iD = memberInstance.iD;
            if (m_DataCache.ContainsKey(iD))
            {
                Log.e(string.Format("Invaild,  TDCashierUnlockTable Id already exists {0}", iD));
                return;
            }
            m_DataCache.Add(iD, memberInstance);
            m_DataList.Add(memberInstance);
        }
        public static void Reload(byte[] fileData)
        {
            // Reload is a plain re-Parse that rebuilds the table from the new bytes. References to
            // earlier rows still point at the old objects.
            Parse(fileData);
        }
        public static int count { get { return m_DataCache.Count; } }
        public static List<TDCashierUnlock> dataList { get { return m_DataList; } }
        /// <summary>
        /// Dictionary lookup by ID; a missing ID logs a warning and yields null.
        /// </summary>
        public static TDCashierUnlock GetData(int key)
        {
            if (m_DataCache.ContainsKey(key)) {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDCashierUnlock", key));
            return null;
        }
    }
}
