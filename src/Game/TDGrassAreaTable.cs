using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// The game's grass-area tables: the level rows of each restaurant, one file per restaurant.
	/// </summary>
	public static class TDGrassAreaTable
	{
		// grass_area_a to grass_area_l, each parsed under its own name.
		static TDTableMetaData[] m_MetaDatas = CreateMetaDatas("abcdefghijkl");
		public static TDTableMetaData[] metaDatas { get { return m_MetaDatas; } }

		// The level rows of each file by file name, and of each restaurant in upgrade_item order.
		private static Dictionary<string, List<TDGrassArea>> m_AreaData = new Dictionary<string, List<TDGrassArea>>();
		private static List<List<TDGrassArea>> m_WholeData = new List<List<TDGrassArea>>();
		private static int m_Count;

		static TDTableMetaData[] CreateMetaDatas(string letters)
		{
			TDTableMetaData[] res = new TDTableMetaData[letters.Length];
			for (int i = 0; i < letters.Length; i++)
			{
				string name = "grass_area_" + letters[i];
				res[i] = new TDTableMetaData(fileData => Parse(name, fileData), name);
			}
			return res;
		}

		public static void Parse(string name, byte[] fileData)
		{
			List<TDGrassArea> rows = new List<TDGrassArea>();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowNum = dataR.GetRowCount();
			int[] fIndex = dataR.GetFieldIndex(TDGrassArea.GetFieldHeadIndex());
			for(int row = 0 ; row < rowNum ; row++)
			{
				TDGrassArea item = new TDGrassArea();
				item.ReadRow(dataR, fIndex);
				rows.Add(item);
			}
			m_AreaData[name] = rows;
			// Every restaurant has the same number of levels, so any file gives the max level,
			// known once the tables are loaded.
			m_Count = rows.Count;
			Log.i(string.Format("Parse Success TDGrassArea {0}", name));
		}

		/// <summary>
		/// Takes, for each upgrade_item row in order, the rows of the file its UpgradeTable names.
		/// </summary>
		public static void LoadAllGrassData()
		{
			m_WholeData.Clear();
			List<TDUpgradeItem> items = TDUpgradeItemTable.dataList;
			for (int i = 0; i < items.Count; i++)
			{
				m_WholeData.Add(m_AreaData[items[i].upgradeTable]);
			}
		}

		public static int count { get { return m_Count; } }
		// areaIndex is the restaurant (upgrade_item row), rowIndex its level - 1.
		public static TDGrassArea GetFromWholeDataBy2Index(int areaIndex, int rowIndex) { return m_WholeData[areaIndex][rowIndex]; }
	}
}
