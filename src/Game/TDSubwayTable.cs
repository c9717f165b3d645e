/*
 * Parses the "subway" table bytes into TDSubway rows, keyed by iD in m_DataCache and kept in file
 * order in m_DataList. Parse resets both collections, builds the column index once, then reads and
 * stores the rows one at a time. count, dataList and GetData expose the result.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDSubwayTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData (Parse, "subway");

		private static Dictionary<int, TDSubway> m_DataCache = new Dictionary<int, TDSubway>();
		private static List<TDSubway> m_DataList = new List<TDSubway>();

		private static DTableOnParse onParse;

		private static void CompleteRowAdd(TDSubway tdData)
		{
		}

		public static TDTableMetaData metaData {
			get {
				return m_MetaData;
			}
		}

		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader(fileData);
			int totalRow = dataR.GetRowCount();
			int[] filedIndex = dataR.GetFieldIndex(TDSubway.GetFieldHeadIndex());
			// filedIndex is computed once from the header and reused for every row.
			for (int index = 0; index < totalRow; ++index)
			{
				TDSubway tdDataM = new TDSubway();
				tdDataM.ReadRow( dataR, filedIndex );
	
				OnAddRow(tdDataM);
				tdDataM.Reset();
				CompleteRowAdd(tdDataM);
			}

			Log.i(string.Format("Parse Success TDSubway"));
		}

		/// <summary>
		/// Both collections are added to only together, so count and dataList.Count stay equal.
		/// </summary>
		private static void OnAddRow(TDSubway memberInstance)
		{
			int keyValue = memberInstance.iD;
			if (m_DataCache.ContainsKey(keyValue))
			{
				Log.e(string.Format("Invaild,  TDSubwayTable Id already exists {0}", keyValue));
			}
			else
			{
				m_DataCache.Add(keyValue, memberInstance);
				m_DataList.Add(memberInstance);
			}
		}

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		public static int count {
			get {
				return m_DataCache.Count;
			}
		}

		public static List<TDSubway> dataList {
			get {
				return m_DataList;
			}
		}

		/// <summary>
		/// An unknown key logs a warning and returns null instead of throwing, so callers must
		/// check the result.
		/// </summary>
		public static TDSubway GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}

			Log.w(string.Format("Can't find key {0} in TDSubway", key));

			return null;
		}


	}
}
