using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// The game's "reborn" table: the countries a rebirth unlocks.
	/// </summary>
	public static class TDRebornTable
	{
		static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "reborn");
		public static TDTableMetaData metaData { get { return m_MetaData; } }

		private static List<TDReborn> m_DataList = new List<TDReborn>();

		public static void Parse(byte[] fileData)
		{
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowNum = dataR.GetRowCount();
			int[] fIndex = dataR.GetFieldIndex(TDReborn.GetFieldHeadIndex());
			for(int row = 0 ; row < rowNum ; row++)
			{
				TDReborn item = new TDReborn();
				item.ReadRow(dataR, fIndex);
				m_DataList.Add(item);
			}
			Log.i(string.Format("Parse Success TDReborn"));
		}

		/// <summary>
		/// Linear scan by iD, like TDGuestTable.GetGuestById; an unknown id gives the first row.
		/// </summary>
		public static TDReborn GetRebornById(int id)
		{
			for (int i = 0; i < m_DataList.Count; i++)
			{
				if (m_DataList[i].iD == id)
				{
					return m_DataList[i];
				}
			}
			return m_DataList[0];
		}
	}
}
