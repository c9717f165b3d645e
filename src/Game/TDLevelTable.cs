/*
 * Parses the "level" table file into a dictionary keyed by each row's iD and serves lookups by
 * that key. Parse must run before count or GetData give anything. A missing key gives null with a
 * logged warning.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// The game's "level" table: the player levels, keyed by iD (level - 1).
	/// </summary>
	public static class TDLevelTable
	{
		static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "level");
		public static TDTableMetaData metaData { get { return m_MetaData; } }

		private static Dictionary<int , TDLevel> m_DataCache = new Dictionary<int , TDLevel>();

		public static void Parse(byte[] fileData)
		{
			// Clearing first lets a second Parse replace the earlier rows instead of mixing old
			// and new ones.
			m_DataCache.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowNum = dataR.GetRowCount();
			// fIndex maps each file column to the field number TDLevel.GetFieldHeadIndex gives its
			// header; ReadRow reads by those numbers.
			int[] fIndex = dataR.GetFieldIndex(TDLevel.GetFieldHeadIndex());
			for(int row = 0 ; row < rowNum ; row++)
			{
				TDLevel item = new TDLevel();
				item.ReadRow(dataR, fIndex);
				// A repeated ID keeps the first row.
				if (m_DataCache.ContainsKey(item.iD))
				{
					Log.e(string.Format("Invaild,  TDLevelTable Id already exists {0}", item.iD));
					continue;
				}
				m_DataCache.Add(item.iD, item);
			}
			Log.i(string.Format("Parse Success TDLevel"));
		}

		/// <summary>
		/// Only distinct ids are counted, so rows dropped for a repeated id are not included.
		/// </summary>
		public static int count { get { return m_DataCache.Count; } }
		public static TDLevel GetData(int key) { if (m_DataCache.ContainsKey(key)) return m_DataCache[key];Log.w(string.Format("Can't find key {0} in TDLevel", key)); return null; }
	}
}
