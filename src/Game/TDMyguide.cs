using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Row of the game's "Myguide" table: one in-button guide step.
	/// </summary>
	public class TDMyguide
	{
		private EInt m_ID = 0;
		private string m_Key;
		private string m_GuidePanel;
		private string m_GuideNote;
		private EInt m_NexGuideId = 0;

		public int id { get { return m_ID; } }
		public string key { get { return m_Key; } }
		// The panel name and the node path in it that UINodeFinder looks up.
		public string guidePanel { get { return m_GuidePanel; } }
		public string guideNote { get { return m_GuideNote; } }
		// The step that follows; negative ends the chain.
		public int nexGuideId { get { return m_NexGuideId; } }

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int column = 0;
			while(-1 != (column = dataR.MoreFieldOnRow()))
			{
				switch(filedIndex[column])
				{
					case 0:m_ID = dataR.ReadInt();break;
					case 1:m_Key = dataR.ReadString();break;
					case 2:m_GuidePanel = dataR.ReadString();break;
					case 3:m_GuideNote = dataR.ReadString();break;
					case 4:m_NexGuideId = dataR.ReadInt();break;
				}
			}
		}

		public static Dictionary<string,int> GetFieldHeadIndex()
		{
			Dictionary<string,int> res = new Dictionary<string,int>(5);
				res.Add("ID",0);
				res.Add("Key",1);
				res.Add("GuidePanel",2);
				res.Add("GuideNote",3);
				res.Add("NexGuideId",4);
			return res;
		}
	}

	/// <summary>
	/// The game's "Myguide" table: the in-button guide steps, keyed by id (0 up).
	/// </summary>
	public static class TDMyguideTable
	{
		static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Myguide");
		public static TDTableMetaData metaData { get { return m_MetaData; } }

		private static Dictionary<int , TDMyguide> m_DataCache = new Dictionary<int , TDMyguide>();

		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowNum = dataR.GetRowCount();
			int[] fIndex = dataR.GetFieldIndex(TDMyguide.GetFieldHeadIndex());
			for(int row = 0 ; row < rowNum ; row++)
			{
				TDMyguide item = new TDMyguide();
				item.ReadRow(dataR, fIndex);
				// A repeated ID keeps the first row.
				if (m_DataCache.ContainsKey(item.id))
				{
					Log.e(string.Format("Invaild,  TDMyguideTable Id already exists {0}", item.id));
					continue;
				}
				m_DataCache.Add(item.id, item);
			}
			Log.i(string.Format("Parse Success TDMyguide"));
		}

		public static int count { get { return m_DataCache.Count; } }
		public static TDMyguide GetData(int key) { if (m_DataCache.ContainsKey(key)) return m_DataCache[key];Log.w(string.Format("Can't find key {0} in TDMyguide", key)); return null; }
	}
}
