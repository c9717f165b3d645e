/*
 * Loads the ChefFree table, which pairs a chef level with a ChefLevelFree value, and serves rows
 * by chef level. TDChefFreeTable.Parse clears its static dictionary and list, then builds one
 * TDChefFree per row with ReadRow and the column map from GetFieldHeadIndex. OnAddRow keeps the
 * first row for each chef level. GetChefFreeById scans the list, while GetData uses the
 * dictionary.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class TDChefFree
    {
        private EInt m_ChefLevel = 0;
        public int chefLevel { get { return m_ChefLevel; } }
        private EInt m_ChefLevelFree = 0;
        public int chefLevelFree { get { return m_ChefLevelFree; } }
        public void Reset()
        {
        }
        /// <summary>
        /// Field positions are mapped through filedIndex to columns 0 and 1. Any other value gets
        /// no Read call, so a row missing a column keeps 0 for it.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while((field = dataR.MoreFieldOnRow()) != -1) {
                switch(filedIndex[field])
                {
                    case 0:
                    {
                        m_ChefLevel = dataR.ReadInt();
                        break;
                    }
                    case 1:
                    {
                        m_ChefLevelFree = dataR.ReadInt();
                        break;
                    }
                default: break;
                }
            }
        }
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            return new Dictionary<string, int>{
                { "ChefLevel", 0 },
                { "ChefLevelFree", 1 },
            };
        }
    }
    public static class TDChefFreeTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "ChefFree");
        static Dictionary<int, TDChefFree> m_DataCache = new Dictionary<int, TDChefFree>();
        static List<TDChefFree> m_DataList = new List<TDChefFree>();
        static void CompleteRowAdd(TDChefFree tdData)
        {
        }
        /// <summary>
        /// Searches dataList linearly by chefLevel in file order and returns the first loaded row
        /// when nothing matches. For example, with levels 1 to 5 loaded, id 9 returns the level 1
        /// row; callers that need to know about a miss can compare its chefLevel with id.
        /// </summary>
        public static TDChefFree GetChefFreeById(int id)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].chefLevel == id)
                {
                    return dataList[i];
                }
            }
            // Needs a non-empty table; with no rows, indexing element 0 throws
            // ArgumentOutOfRangeException.
            return dataList[0];
        }
        public static TDTableMetaData metaData { get { return m_MetaData; } }
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int lineCount = dataR.GetRowCount();
            int[] arrField = dataR.GetFieldIndex(TDChefFree.GetFieldHeadIndex());
            for (int i = 0; i < lineCount; i++) {
                TDChefFree memberInstance = new TDChefFree();
                memberInstance.ReadRow(dataR, arrField);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Log.i(string.Format("Parse Success TDChefFree"));
        }
        /// <summary>
        /// A repeated chef level logs an error and the later row is dropped from both collections.
        /// The first row therefore wins in both GetData and GetChefFreeById.
        /// </summary>
        private static void OnAddRow(TDChefFree memberInstance)
        {
            int chefLevel = memberInstance.chefLevel;
            if (m_DataCache.ContainsKey(chefLevel))
            {
                Log.e(string.Format("Invaild,  TDChefFreeTable Id already exists {0}", chefLevel));
                return;
            }
            m_DataCache.Add(chefLevel, memberInstance);
            m_DataList.Add(memberInstance);
        }
        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }
        public static int count { get { return m_DataCache.Count; } }
        public static List<TDChefFree> dataList { get { return m_DataList; } }
        /// <summary>
        /// Returns null with a warning for a missing level; GetChefFreeById falls back to the first
        /// row instead.
        /// </summary>
        public static TDChefFree GetData(int key)
        {
            if (m_DataCache.ContainsKey(key)) {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDChefFree", key));
            return null;
        }
    }
}
