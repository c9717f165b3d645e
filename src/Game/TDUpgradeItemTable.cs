/*
 * Builds the "upgrade_item" lookup from file bytes. Each TDUpgradeItem row is read with the shared
 * column index, stored by its id in m_DataCache and appended to m_DataList in file order. Both
 * collections start empty, so lookups find nothing until Parse has run. Reload simply calls Parse
 * again, which discards the earlier rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDUpgradeItemTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData (Parse, "upgrade_item");

		private static Dictionary<int, TDUpgradeItem> m_DataCache = new Dictionary<int, TDUpgradeItem>();
		private static List<TDUpgradeItem> m_DataList = new List<TDUpgradeItem>();

		private static DTableOnParse onParse;

		private static void CompleteRowAdd(TDUpgradeItem tdData)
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
			int[] filedIndex = dataR.GetFieldIndex(TDUpgradeItem.GetFieldHeadIndex());
			for (int index = 0; index < totalRow; ++index)
			{
				TDUpgradeItem tdDataM = new TDUpgradeItem();
				tdDataM.ReadRow( dataR, filedIndex );
	
				OnAddRow(tdDataM);
				tdDataM.Reset();
				CompleteRowAdd(tdDataM);
			}

			Log.i(string.Format("Parse Success TDUpgradeItem"));
		}

		/// <summary>
		/// Rows are keyed on id, and a repeated id logs an error while the earlier row stays in
		/// place. For example, rows with ids 1, 2, 2 give count 2 and keep only the first row with
		/// id 2.
		/// </summary>
		private static void OnAddRow(TDUpgradeItem memberInstance)
		{
			int keyValue = memberInstance.id;
			if (m_DataCache.ContainsKey(keyValue))
			{
				Log.e(string.Format("Invaild,  TDUpgradeItemTable Id already exists {0}", keyValue));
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

		public static List<TDUpgradeItem> dataList {
			get {
				return m_DataList;
			}
		}

		/// <summary>
		/// A missing key logs a warning and returns null.
		/// </summary>
		public static TDUpgradeItem GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}

			Log.w(string.Format("Can't find key {0} in TDUpgradeItem", key));

			return null;
		}


	}
}
