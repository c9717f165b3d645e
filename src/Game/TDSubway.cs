/*
 * Holds one row of the "subway" table: an ID, a level, a cost kept as text and a count. ReadRow
 * copies the values in, GetFieldHeadIndex names the columns, and TDSubwayTable connects the two
 * while parsing.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDSubway
	{
		private EInt m_ID = 0;
		private EInt m_ParkLevel = 0;
		private string m_ParkCost;
		private EInt m_ParkNum = 0;

		public TDSubway()
		{
		}
	
		public void Reset()
		{
		}
	
		public int iD
		{
			get
			{
				return m_ID;
			}
		}
	
		public int parkLevel
		{
			get
			{
				return m_ParkLevel;
			}
		}

		public string parkCost
		{
			get
			{
				return m_ParkCost;
			}
		}
	
		public int parkNum
		{
			get
			{
				return m_ParkNum;
			}
		}
	
		/// <summary>
		/// Each value goes to the field that filedIndex selects for the reader's current column.
		/// Numbers outside 0 to 3 match no case, so that value is not stored.
		/// </summary>
		public void ReadRow( DataStreamReader dataR, int[] filedIndex )
		{
			int indexOnRow = -1;
			do
			{
				indexOnRow = dataR.MoreFieldOnRow();
				if (-1 == indexOnRow)
					break;

				switch(filedIndex[indexOnRow])
				{
				case 0:
					m_ID = dataR.ReadInt();
					break;
				case 1:
					m_ParkLevel = dataR.ReadInt();
					break;
				case 2:
					m_ParkCost = dataR.ReadString();
					break;
				case 3:
					m_ParkNum = dataR.ReadInt();
					break;
				}				
			}
			while (true);
		}
	
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string,int> d = new Dictionary<string, int>(4);
			
			d.Add("ID", 0);
			d.Add("ParkLevel", 1);
			d.Add("ParkCost", 2);
			d.Add("ParkNum", 3);
			
			return d;
		}
	}
}
