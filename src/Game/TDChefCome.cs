/*
 * Loads the ChefCome table, which pairs a room number with a chef count, and serves rows by room
 * number. TDChefComeTable.Parse rebuilds its static dictionary and list from a byte array, reading
 * each row with ReadRow and storing it through OnAddRow. There are two lookups: GetData returns
 * null for an unknown room, while GetChefComeById falls back to the first row.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class TDChefCome
    {
        private EInt m_RoomNum = 0;
        public int roomNum { get { return m_RoomNum; } }
        private EInt m_ChefNum = 0;
        public int chefNum { get { return m_ChefNum; } }
        public void Reset()
        {
        }
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while((field = dataR.MoreFieldOnRow()) != -1) {
                switch(filedIndex[field])
                {
                    case 0:
                    {
                        m_RoomNum = dataR.ReadInt();
                        break;
                    }
                    case 1:
                    {
                        m_ChefNum = dataR.ReadInt();
                        break;
                    }
                default: break;
                }
            }
        }
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            return new Dictionary<string, int>{
                { "RoomNum", 0 },
                { "ChefNum", 1 },
            };
        }
    }
    public static class TDChefComeTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "ChefCome");
        static Dictionary<int, TDChefCome> m_DataCache = new Dictionary<int, TDChefCome>();
        static List<TDChefCome> m_DataList = new List<TDChefCome>();
        static void CompleteRowAdd(TDChefCome tdData)
        {
        }
        /// <summary>
        /// Scans dataList in file order for the row whose roomNum equals id, so its cost grows with
        /// the table size. For example, with rooms 1, 2 and 3 loaded, id 5 finds no match and
        /// returns the room 1 row.
        /// </summary>
        public static TDChefCome GetChefComeById(int id)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].roomNum == id)
                {
                    return dataList[i];
                }
            }
            // The fallback needs at least one loaded row; on an empty table, indexing element 0
            // throws ArgumentOutOfRangeException.
            return dataList[0];
        }
        public static TDTableMetaData metaData { get { return m_MetaData; } }
        public static void Parse(byte[] fileData)
        {
            // Clearing both collections first means a reload drops every room from the previous
            // data before the new rows are added.
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int lineCount = dataR.GetRowCount();
            int[] arrField = dataR.GetFieldIndex(TDChefCome.GetFieldHeadIndex());
            for (int i = 0; i < lineCount; i++) {
                TDChefCome memberInstance = new TDChefCome();
                memberInstance.ReadRow(dataR, arrField);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Log.i(string.Format("Parse Success TDChefCome"));
        }
        /// <summary>
        /// Keyed by roomNum. A repeated room logs an error and only the first row is kept, so
        /// GetChefComeById and GetData agree on the match.
        /// </summary>
        private static void OnAddRow(TDChefCome memberInstance)
        {
            int roomNum = memberInstance.roomNum;
            if (m_DataCache.ContainsKey(roomNum))
            {
                Log.e(string.Format("Invaild,  TDChefComeTable Id already exists {0}", roomNum));
                return;
            }
            m_DataCache.Add(roomNum, memberInstance);
            m_DataList.Add(memberInstance);
        }
        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }
        public static int count { get { return m_DataCache.Count; } }
        /// <summary>
        /// This is the same list GetChefComeById scans. It is returned directly, so callers share
        /// it and can change it.
        /// </summary>
        public static List<TDChefCome> dataList { get { return m_DataList; } }
        /// <summary>
        /// Keyed lookup by room number. Unlike GetChefComeById, a miss logs a warning and returns
        /// null.
        /// </summary>
        public static TDChefCome GetData(int key)
        {
            if (m_DataCache.ContainsKey(key)) {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDChefCome", key));
            return null;
        }
    }
}
