/*
 * Holds one row of the grass_area_k table: an ID plus level, cost, seat count, two eating-time
 * values, price, profit and band. ReadRow fills the private fields from a DataStreamReader, using
 * the column map the table class builds from GetFieldHeadIndex. The read-only properties expose
 * those fields as plain int, float and string.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDGrassAreaK
	{
		/// <summary>
		/// Numeric fields are stored as EInt or EFloat, and the getters return them as int or
		/// float.
		/// </summary>
		private EInt m_ID = 0;
		private EInt m_Level = 0;
		/// <summary>
		/// Cost, price and profit are kept as raw strings, and nothing in this class parses them.
		/// </summary>
		private string m_Cost;
		private EInt m_SeatNum = 0;
		private EFloat m_EatTime = 0;
		private EFloat m_EatTimeSpeed = 0;
		private string m_Price;
		private string m_Profit;
		private EFloat m_Band = 0;

		public TDGrassAreaK()
		{ 
		}

		public void Reset()
		{
		}

		public int iD { get { return m_ID; } }
		public int level { get { return m_Level; } }		
		public string cost { get { return m_Cost; } }		
		public int seatNum { get { return m_SeatNum; } }
		public float eatTime { get { return m_EatTime; } }
		public float eatTimeSpeed { get { return m_EatTimeSpeed; } }
		public string price { get { return m_Price; } }
		public string profit { get { return m_Profit; } }
		public float band { get { return m_Band; } }

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int column = 0;
			// MoreFieldOnRow yields the next column on the current row, or -1 when the row ends.
			// filedIndex turns that column into the field number switched on below. A number with
			// no case is skipped, leaving its field at the default.
			while(-1 != (column = dataR.MoreFieldOnRow()))
			{
				switch(filedIndex[column])
				{
					case 0:m_ID = dataR.ReadInt();break;
					case 1:m_Level = dataR.ReadInt();break;
					case 2:m_Cost = dataR.ReadString();break;
					case 3:m_SeatNum = dataR.ReadInt();break;
					case 4:m_EatTime = dataR.ReadFloat();break;
					case 5:m_EatTimeSpeed = dataR.ReadFloat();break;
					case 6:m_Price = dataR.ReadString();break;
					case 7:m_Profit = dataR.ReadString();break;
					case 8:m_Band = dataR.ReadFloat();break;
				}
			}
		}

		/// <summary>
		/// Maps header names to the field numbers ReadRow switches on, so the two must change
		/// together: a new field needs an entry here and a matching case there.
		/// </summary>
		public static Dictionary<string,int> GetFieldHeadIndex()
		{
			Dictionary<string,int> res = new Dictionary<string,int>(9);
				res.Add("ID",0);
				res.Add("Level",1);
				res.Add("Cost",2);
				res.Add("SeatNum",3);
				res.Add("EatTime",4);
				res.Add("EatTimeSpeed",5);
				res.Add("Price",6);
				res.Add("Profit",7);
				res.Add("Band",8);
			return res;
		}
	}
}
