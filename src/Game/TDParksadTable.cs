/*
 * Loads the "parksad" table from raw bytes into TDParksad rows, indexed by iD in a dictionary and
 * also kept in file order in a list. Parse clears both collections, builds the column index once,
 * and reads each row. It then adds the row unless its iD is already present. Reload just reparses,
 * and count, dataList and GetData read the result.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDParksadTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData (Parse, "parksad");

		private static Dictionary<int, TDParksad> m_DataCache = new Dictionary<int, TDParksad>();
		private static List<TDParksad> m_DataList = new List<TDParksad>();

		private static DTableOnParse onParse;

		private static void CompleteRowAdd(TDParksad tdData)
		{
		}

		public static TDTableMetaData metaData {
			get {
				return m_MetaData;
			}
		}

		/// <summary>
		/// Because both collections are cleared first, a second call replaces the earlier contents
		/// instead of merging with them.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader(fileData);
			int totalRow = dataR.GetRowCount();
			int[] filedIndex = dataR.GetFieldIndex(TDParksad.GetFieldHeadIndex());
			for (int index = 0; index < totalRow; ++index)
			{
				TDParksad tdDataM = new TDParksad();
				tdDataM.ReadRow( dataR, filedIndex );
	
				OnAddRow(tdDataM);
				tdDataM.Reset();
				CompleteRowAdd(tdDataM);
			}

			Log.i(string.Format("Parse Success TDParksad"));
		}

		/// <summary>
		/// The first row with a given iD wins, and later duplicates are logged and dropped. For
		/// example, rows with IDs 5, 7, 5 leave count at 2.
		/// </summary>
		private static void OnAddRow(TDParksad memberInstance)
		{
			int keyValue = memberInstance.iD;
			if (m_DataCache.ContainsKey(keyValue))
			{
				Log.e(string.Format("Invaild,  TDParksadTable Id already exists {0}", keyValue));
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

		public static List<TDParksad> dataList {
			get {
				return m_DataList;
			}
		}

		/// <summary>
		/// An unknown key logs a warning and returns null instead of throwing, so callers must
		/// check the result.
		/// </summary>
		public static TDParksad GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}

			Log.w(string.Format("Can't find key {0} in TDParksad", key));

			return null;
		}


	}
}
