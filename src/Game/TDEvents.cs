using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Row of the game's "Events" table: one random in-game event.
	/// </summary>
	public class TDEvents
	{
		private EInt m_ID = 0;
		private EInt m_Type = 0;

		public void Reset()
		{
		}

		public int iD { get { return m_ID; } }
		// EventController groups the rows by type; 1 holds the random events.
		public int type { get { return m_Type; } }

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int column = 0;
			while(-1 != (column = dataR.MoreFieldOnRow()))
			{
				switch(filedIndex[column])
				{
					case 0:m_ID = dataR.ReadInt();break;
					case 1:m_Type = dataR.ReadInt();break;
				}
			}
		}

		public static Dictionary<string,int> GetFieldHeadIndex()
		{
			Dictionary<string,int> res = new Dictionary<string,int>(2);
				res.Add("ID",0);
				res.Add("Type",1);
			return res;
		}
	}
}
