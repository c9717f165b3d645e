/*
 * Loads the Cashier table from a byte array into typed rows and serves them by ID.
 * TDCashierTable.Parse opens a DataStreamReader and has it map the header names from
 * TDCashier.GetFieldHeadIndex to column numbers. It then builds one TDCashier per row with ReadRow
 * and passes it to OnAddRow, which keys it by ID in a dictionary and appends it to a list. Both
 * collections are static and shared, so each Parse or Reload replaces the whole table.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class TDCashier
    {
        /// <summary>
        /// Numeric columns are held in EInt and EFloat fields and handed out as plain int and float
        /// through the getters. A column the row never sets stays 0, or null for the string
        /// columns.
        /// </summary>
        private EInt m_ID = 0;
        public int iD { get { return m_ID; } }
        private EInt m_Level = 0;
        public int level { get { return m_Level; } }
        private string m_UnlockCost;
        public string unlockCost { get { return m_UnlockCost; } }
        private EInt m_LevelLimit = 0;
        public int levelLimit { get { return m_LevelLimit; } }
        private string m_Stage;
        public string stage { get { return m_Stage; } }
        private EInt m_Check = 0;
        public int check { get { return m_Check; } }
        private string m_Upgrade;
        public string upgrade { get { return m_Upgrade; } }
        private EFloat m_CheckAdd = 0;
        public float checkAdd { get { return m_CheckAdd; } }
        private string m_CalcA;
        public string calcA { get { return m_CalcA; } }
        private EFloat m_CalcB = 0;
        public float calcB { get { return m_CalcB; } }
        private EFloat m_CalcC = 0;
        public float calcC { get { return m_CalcC; } }
        private EFloat m_CalcD = 0;
        public float calcD { get { return m_CalcD; } }
        private EFloat m_CalcE = 0;
        public float calcE { get { return m_CalcE; } }
        public void Reset()
        {
        }
        /// <summary>
        /// Fills this row from the reader's current row. filedIndex turns each field position
        /// returned by MoreFieldOnRow into a column number, so if GetFieldIndex gives 4 for field
        /// 2, that field is read as a string into m_Stage. A number outside 0–12 gets no Read call,
        /// and each case's Read method fixes that column's type.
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
                        m_UnlockCost = dataR.ReadString();
                        break;
                    }
                    case 3:
                    {
                        m_LevelLimit = dataR.ReadInt();
                        break;
                    }
                    case 4:
                    {
                        m_Stage = dataR.ReadString();
                        break;
                    }
                    case 5:
                    {
                        m_Check = dataR.ReadInt();
                        break;
                    }
                    case 6:
                    {
                        m_Upgrade = dataR.ReadString();
                        break;
                    }
                    case 7:
                    {
                        m_CheckAdd = dataR.ReadFloat();
                        break;
                    }
                    case 8:
                    {
                        m_CalcA = dataR.ReadString();
                        break;
                    }
                    case 9:
                    {
                        m_CalcB = dataR.ReadFloat();
                        break;
                    }
                    case 10:
                    {
                        m_CalcC = dataR.ReadFloat();
                        break;
                    }
                    case 11:
                    {
                        m_CalcD = dataR.ReadFloat();
                        break;
                    }
                    case 12:
                    {
                        m_CalcE = dataR.ReadFloat();
                        break;
                    }
                default: break;
                }
            }
        }
        /// <summary>
        /// The numbers here are the case labels ReadRow switches on. Adding a column means adding
        /// an entry here and a matching case there.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            return new Dictionary<string, int>{
                { "ID", 0 },
                { "Level", 1 },
                { "UnlockCost", 2 },
                { "LevelLimit", 3 },
                { "Stage", 4 },
                { "Check", 5 },
                { "Upgrade", 6 },
                { "CheckAdd", 7 },
                { "CalcA", 8 },
                { "CalcB", 9 },
                { "CalcC", 10 },
                { "CalcD", 11 },
                { "CalcE", 12 },
            };
        }
    }
    public static class TDCashierTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Cashier");
        /// <summary>
        /// The dictionary serves GetData and the list keeps accepted rows in file order for
        /// dataList. OnAddRow adds a row to both or to neither, so they always hold the same rows.
        /// </summary>
        static Dictionary<int, TDCashier> m_DataCache = new Dictionary<int, TDCashier>();
        static List<TDCashier> m_DataList = new List<TDCashier>();
        /// <summary>
        /// Empty hook, called for every row after Reset, including a row that OnAddRow rejected as
        /// a duplicate.
        /// </summary>
        static void CompleteRowAdd(TDCashier tdData)
        {
        }
        public static TDTableMetaData metaData { get { return m_MetaData; } }
        public static void Parse(byte[] fileData)
        {
            // Clearing first makes Parse a full replace: no row from an earlier load survives, and
            // the duplicate check only sees rows from this file.
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int lineCount = dataR.GetRowCount();
            int[] arrField = dataR.GetFieldIndex(TDCashier.GetFieldHeadIndex());
            for (int i = 0; i < lineCount; i++) {
                TDCashier memberInstance = new TDCashier();
                memberInstance.ReadRow(dataR, arrField);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Log.i(string.Format("Parse Success TDCashier"));
        }
        /// <summary>
        /// A repeated ID logs an error and drops the later row, so the first row with an ID wins.
        /// For example, rows with IDs 1, 2, 1 leave count at 2 and dataList holding the first two
        /// rows.
        /// </summary>
        private static void OnAddRow(TDCashier memberInstance)
        {
            int iD = memberInstance.iD;
            if (m_DataCache.ContainsKey(iD))
            {
                Log.e(string.Format("Invaild,  TDCashierTable Id already exists {0}", iD));
                return;
            }
            m_DataCache.Add(iD, memberInstance);
            m_DataList.Add(memberInstance);
        }
        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }
        public static int count { get { return m_DataCache.Count; } }
        /// <summary>
        /// Returns the live list, not a copy, so changes made through it are seen by all callers
        /// and wiped by the next Parse.
        /// </summary>
        public static List<TDCashier> dataList { get { return m_DataList; } }
        public static TDCashier GetData(int key)
        {
            if (m_DataCache.ContainsKey(key)) {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDCashier", key));
            return null;
        }
    }
}
