/*
 * Loads TDChef rows from a byte buffer into a static dictionary keyed by each row's iD, and also
 * into a list in file order. Parse, which Reload simply calls, first empties both collections. It
 * then gets the row count and the header-to-column index array from the reader, and for each row
 * has a new TDChef fill itself. Each row goes through OnAddRow, then Reset and the empty
 * CompleteRowAdd hook. GetData, count and dataList read whatever the last Parse left.
 */
namespace SydaTia.Game
{
	using System.Collections.Generic;
	using Ixberex;

	public static class TDChefTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "chef");

		public static TDTableMetaData metaData { get { return m_MetaData; } }

		private static Dictionary<int, TDChef> m_DataCache = new Dictionary<int, TDChef>();

		private static List<TDChef> m_DataList = new List<TDChef>();

		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader reader = new DataStreamReader(fileData);
			int rowCount = reader.GetRowCount();
			Dictionary<string, int> indexHead = TDChef.GetFieldHeadIndex();
			int[] filedIndex = reader.GetFieldIndex(indexHead);

			for (int i = 0; i < rowCount; i++)
			{
				TDChef memberInstance = new TDChef();
				memberInstance.ReadRow(reader, filedIndex);
				OnAddRow(memberInstance);
				memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}
            Log.i("Parse Success " + "TDChef");
		}

		private static void OnAddRow(TDChef memberInstance)
		{
			int key = memberInstance.iD;
			// A repeated iD keeps the first row and drops the later one; for example, iDs 5, 7, 5
			// leave count at 2 and log one error.
			if (m_DataCache.ContainsKey(key))
			{
                Log.e("Invaild,  TDChefTable " + "Id" + " already exists " + key);
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		private static void CompleteRowAdd(TDChef tdData) { }

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		public static int count { get { return m_DataCache.Count; } }

		public static List<TDChef> dataList { get { return m_DataList; } }

		public static TDChef GetData(int key)
		{
			// A missing key logs a warning and returns null instead of throwing, so callers must
			// check the result.
			if (m_DataCache.ContainsKey(key)) { return m_DataCache[key]; }
            Log.w("Can't find key " + key + " in TDChef");
			return null;
		}
	}
}
