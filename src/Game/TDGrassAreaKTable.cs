/*
 * Builds the in-memory grass_area_k table from a byte stream and answers queries against it. Each
 * Parse first clears the shared dictionary and list. It then creates one TDGrassAreaK per row,
 * fills it through ReadRow, and registers it under its iD, so both collections always describe the
 * latest file loaded. Reload is only another entry point into Parse.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDGrassAreaKTable
	{
		/// <summary>
		/// Pairs the Parse callback with the table name grass_area_k.
		/// </summary>
		static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "grass_area_k");
		public static TDTableMetaData metaData { get { return m_MetaData; } }

		private static Dictionary<int , TDGrassAreaK> m_DataCache = new Dictionary<int , TDGrassAreaK>();
		private static List<TDGrassAreaK> m_DataList = new List<TDGrassAreaK>();


		//解析客户端数据
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowNum = dataR.GetRowCount();
			int[] fIndex = dataR.GetFieldIndex(TDGrassAreaK.GetFieldHeadIndex());
			for(int row = 0 ; row < rowNum ; row++)
			{
				TDGrassAreaK item = new TDGrassAreaK();
				item.ReadRow(dataR, fIndex);
				OnAddRow(item);
				
				item.Reset();
				CompleteRowAdd(item);
			}

			Log.i(string.Format("Parse Success TDGrassAreaK"));
		}

		private static void OnAddRow(TDGrassAreaK memberInstance)
		{
			// A repeated ID is logged and dropped, so the earlier row stays and the dictionary and
			// list remain the same size.
			int key = memberInstance.iD;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDGrassAreaKTable Id already exists {0}", key));
				return;
			}

			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		private static void CompleteRowAdd(TDGrassAreaK tdData)
		{
		}


		//重新加载表格
		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}


		//以下获取接口
		public static int count { get { return m_DataCache.Count; } }
		/// <summary>
		/// Returns the live list rather than a copy. Each Parse or Reload clears and refills it, in
		/// file order minus skipped duplicates.
		/// </summary>
		public static List<TDGrassAreaK> dataList { get { return m_DataList; } }
		/// <summary>
		/// Returns null, after a warning, when the key is absent.
		/// </summary>
		public static TDGrassAreaK GetData(int key) { if (m_DataCache.ContainsKey(key)) return m_DataCache[key];Log.w(string.Format("Can't find key {0} in TDGrassAreaK", key)); return null; }
	}
}
