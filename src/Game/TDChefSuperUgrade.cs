/*
 * Loads the ChefSuperUgrade table, whose rows hold three integers (Minus_level, Added_level and
 * Rate), and serves them by Minus_level. TDChefSuperUgradeTable.Parse empties its static
 * dictionary and list, then reads every row through ReadRow with the column map built from
 * GetFieldHeadIndex. Each row goes to OnAddRow, which stores it only if its Minus_level has not
 * been seen in this parse.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class TDChefSuperUgrade
    {
        private EInt m_Minus_level = 0;
        public int minus_level { get { return m_Minus_level; } }
        private EInt m_Added_level = 0;
        public int added_level { get { return m_Added_level; } }
        private EInt m_Rate = 0;
        public int rate { get { return m_Rate; } }
        public void Reset()
        {
        }
        /// <summary>
        /// All three columns are read with ReadInt. filedIndex maps each field position to 0, 1 or
        /// 2, and any other value gets no Read call, leaving that member at 0.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while((field = dataR.MoreFieldOnRow()) != -1) {
                switch(filedIndex[field])
                {
                    case 0:
                    {
                        m_Minus_level = dataR.ReadInt();
                        break;
                    }
                    case 1:
                    {
                        m_Added_level = dataR.ReadInt();
                        break;
                    }
                    case 2:
                    {
                        m_Rate = dataR.ReadInt();
                        break;
                    }
                default: break;
                }
            }
        }
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            return new Dictionary<string, int>{
                { "Minus_level", 0 },
                { "Added_level", 1 },
                { "Rate", 2 },
            };
        }
    }
    public static class TDChefSuperUgradeTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "ChefSuperUgrade");
        static Dictionary<int, TDChefSuperUgrade> m_DataCache = new Dictionary<int, TDChefSuperUgrade>();
        static List<TDChefSuperUgrade> m_DataList = new List<TDChefSuperUgrade>();
        static void CompleteRowAdd(TDChefSuperUgrade tdData)
        {
        }
        public static TDTableMetaData metaData { get { return m_MetaData; } }
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int lineCount = dataR.GetRowCount();
            int[] arrField = dataR.GetFieldIndex(TDChefSuperUgrade.GetFieldHeadIndex());
            // Each row becomes a new object. Reset and CompleteRowAdd have empty bodies, so a
            // row's content is fixed once ReadRow returns.
            for (int i = 0; i < lineCount; i++) {
                TDChefSuperUgrade memberInstance = new TDChefSuperUgrade();
                memberInstance.ReadRow(dataR, arrField);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Log.i(string.Format("Parse Success TDChefSuperUgrade"));
        }
        /// <summary>
        /// Minus_level is the key, so a second row with the same Minus_level logs an error and is
        /// dropped. For Minus_level values 0, 0, 1 the table keeps two rows.
        /// </summary>
        private static void OnAddRow(TDChefSuperUgrade memberInstance)
        {
            int minus_level = memberInstance.minus_level;
            if (m_DataCache.ContainsKey(minus_level))
            {
                Log.e(string.Format("Invaild,  TDChefSuperUgradeTable Id already exists {0}", minus_level));
                return;
            }
            m_DataCache.Add(minus_level, memberInstance);
            m_DataList.Add(memberInstance);
        }
        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }
        /// <summary>
        /// count reads the dictionary and equals dataList.Count, since both take the same rows.
        /// </summary>
        public static int count { get { return m_DataCache.Count; } }
        public static List<TDChefSuperUgrade> dataList { get { return m_DataList; } }
        /// <summary>
        /// Looks up by Minus_level, not by a separate ID; a missing value logs a warning and
        /// returns null.
        /// </summary>
        public static TDChefSuperUgrade GetData(int key)
        {
            if (m_DataCache.ContainsKey(key)) {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDChefSuperUgrade", key));
            return null;
        }
    }
}
