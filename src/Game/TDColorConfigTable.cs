using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// The game's "ColorConfig" table: the food colours of each restaurant, keyed by iD (the restaurant
	/// index).
	/// </summary>
	public static class TDColorConfigTable
	{
		static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "ColorConfig");
		public static TDTableMetaData metaData { get { return m_MetaData; } }

		private static Dictionary<int , TDColorConfig> m_DataCache = new Dictionary<int , TDColorConfig>();

		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowNum = dataR.GetRowCount();
			int[] fIndex = dataR.GetFieldIndex(TDColorConfig.GetFieldHeadIndex());
			for(int row = 0 ; row < rowNum ; row++)
			{
				TDColorConfig item = new TDColorConfig();
				item.ReadRow(dataR, fIndex);
				// A repeated ID keeps the first row.
				if (m_DataCache.ContainsKey(item.iD))
				{
					Log.e(string.Format("Invaild,  TDColorConfigTable Id already exists {0}", item.iD));
					continue;
				}
				m_DataCache.Add(item.iD, item);
			}
			Log.i(string.Format("Parse Success TDColorConfig"));
		}

		public static TDColorConfig GetData(int key) { if (m_DataCache.ContainsKey(key)) return m_DataCache[key];Log.w(string.Format("Can't find key {0} in TDColorConfig", key)); return null; }
	}
}
