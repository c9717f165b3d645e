/*
 * Loads the guest table, indexing each TDGuest by iD in a dictionary and keeping the rows in file
 * order in a list. Parse clears both collections before reading, and repeated IDs keep only their
 * first row. Reload reruns Parse. GetData answers through the dictionary and returns null for a
 * missing ID. GetGuestById instead scans the list and falls back to a real row.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDGuestTable
	{
		static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "guest");
		public static TDTableMetaData metaData { get { return m_MetaData; } }

		private static Dictionary<int , TDGuest> m_DataCache = new Dictionary<int , TDGuest>();
		private static List<TDGuest> m_DataList = new List<TDGuest>();


		//解析客户端数据
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowNum = dataR.GetRowCount();
			int[] fIndex = dataR.GetFieldIndex(TDGuest.GetFieldHeadIndex());
			for(int row = 0 ; row < rowNum ; row++)
			{
				TDGuest item = new TDGuest();
				item.ReadRow(dataR, fIndex);
				OnAddRow(item);
				
				item.Reset();
				CompleteRowAdd(item);
			}

			Log.i(string.Format("Parse Success TDGuest"));
		}

		private static void OnAddRow(TDGuest memberInstance)
		{
			int key = memberInstance.iD;
			// On a repeated ID the row is logged and never added, so count and dataList agree.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDGuestTable Id already exists {0}", key));
				return;
			}

			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		private static void CompleteRowAdd(TDGuest tdData)
		{
		}
		/// <summary>
		/// 根据Id获取顾客信息
		/// </summary>
		/// <returns>The guest by identifier.</returns>
		public static TDGuest GetGuestById(int id)
		{
			// Scans dataList linearly instead of using the dictionary: with rows 3 and 8, id 8
			// returns the second row.
			for (int i = 0; i < dataList.Count; i++)
			{
				if (dataList[i].iD == id)
				{
					return dataList[i];
				}
			}
			// When no ID matches, the first row in file order is returned instead of null. For
			// example, id 99 against rows 3 and 8 yields row 3.
			return dataList[0];
		}

		//重新加载表格
		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}


		//以下获取接口
		public static int count { get { return m_DataCache.Count; } }
		public static List<TDGuest> dataList { get { return m_DataList; } }
		/// <summary>
		/// Unlike GetGuestById, a missing key here logs a warning and returns null.
		/// </summary>
		public static TDGuest GetData(int key) { if (m_DataCache.ContainsKey(key)) return m_DataCache[key];Log.w(string.Format("Can't find key {0} in TDGuest", key)); return null; }
	}
}
