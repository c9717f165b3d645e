/*
 * Loads TDEvents rows into a static dictionary keyed by iD and a list that keeps file order. Parse
 * clears both, reads the row count and field index array, and lets each new TDEvents read its own
 * row. The row is then filed through OnAddRow, and Reset and the empty CompleteRowAdd run last.
 * Reload is only another name for Parse.
 */
namespace SydaTia.Game
{
	using System.Collections.Generic;
	using Ixberex;

	public static class TDEventsTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Events");

		public static TDTableMetaData metaData { get { return m_MetaData; } }

		private static Dictionary<int, TDEvents> m_DataCache = new Dictionary<int, TDEvents>();

		private static List<TDEvents> m_DataList = new List<TDEvents>();

		public static void Parse(byte[] fileData)
		{
			// Clearing first makes each load a full replacement: an iD that was present before but
			// is absent from the new data is no longer found by GetData.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader reader = new DataStreamReader(fileData);
			int rowCount = reader.GetRowCount();
			Dictionary<string, int> indexHead = TDEvents.GetFieldHeadIndex();
			int[] filedIndex = reader.GetFieldIndex(indexHead);

			for (int i = 0; i < rowCount; i++)
			{
				TDEvents memberInstance = new TDEvents();
				memberInstance.ReadRow(reader, filedIndex);
				OnAddRow(memberInstance);
				memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}
            Log.i("Parse Success " + "TDEvents");
		}

		private static void OnAddRow(TDEvents memberInstance)
		{
			int key = memberInstance.iD;
			// On a duplicate iD the earlier row stays, and the new one is logged and added to
			// neither collection.
			if (m_DataCache.ContainsKey(key))
			{
                Log.e("Invaild,  TDEventsTable " + "Id" + " already exists " + key);
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		private static void CompleteRowAdd(TDEvents tdData) { }

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		public static int count { get { return m_DataCache.Count; } }

		public static List<TDEvents> dataList { get { return m_DataList; } }

		public static TDEvents GetData(int key)
		{
			// An absent key logs a warning and yields null.
			if (m_DataCache.ContainsKey(key)) { return m_DataCache[key]; }
            Log.w("Can't find key " + key + " in TDEvents");
			return null;
		}
	}
}
