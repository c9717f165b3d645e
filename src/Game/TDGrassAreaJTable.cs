/*
 * Loads the grass_area_j table into memory and serves lookups by ID. Parse empties both static
 * collections, then reads each row into a new TDGrassAreaJ and hands it to OnAddRow. OnAddRow
 * indexes the row by iD in a dictionary and appends it to a list kept in file order. Reload simply
 * repeats Parse, and GetData, count and dataList read the shared state Parse builds.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDGrassAreaJTable
	{
		/// <summary>
		/// Pairs the Parse callback with the table name grass_area_j.
		/// </summary>
		static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "grass_area_j");
		public static TDTableMetaData metaData { get { return m_MetaData; } }

		private static Dictionary<int , TDGrassAreaJ> m_DataCache = new Dictionary<int , TDGrassAreaJ>();
		private static List<TDGrassAreaJ> m_DataList = new List<TDGrassAreaJ>();


		//解析客户端数据
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowNum = dataR.GetRowCount();
			int[] fIndex = dataR.GetFieldIndex(TDGrassAreaJ.GetFieldHeadIndex());
			for(int row = 0 ; row < rowNum ; row++)
			{
				TDGrassAreaJ item = new TDGrassAreaJ();
				item.ReadRow(dataR, fIndex);
				OnAddRow(item);
				
				item.Reset();
				CompleteRowAdd(item);
			}

			Log.i(string.Format("Parse Success TDGrassAreaJ"));
		}

		private static void OnAddRow(TDGrassAreaJ memberInstance)
		{
			// The first row with a given ID wins: for file IDs 5, 7, 5 the cache and list hold 5
			// and 7, count is 2, and the second 5 is only logged.
			int key = memberInstance.iD;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDGrassAreaJTable Id already exists {0}", key));
				return;
			}

			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		private static void CompleteRowAdd(TDGrassAreaJ tdData)
		{
		}


		//重新加载表格
		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}


		//以下获取接口
		public static int count { get { return m_DataCache.Count; } }
		public static List<TDGrassAreaJ> dataList { get { return m_DataList; } }
		/// <summary>
		/// A missing key logs a warning and returns null, so callers must check the result.
		/// </summary>
		public static TDGrassAreaJ GetData(int key) { if (m_DataCache.ContainsKey(key)) return m_DataCache[key];Log.w(string.Format("Can't find key {0} in TDGrassAreaJ", key)); return null; }
	}
}
