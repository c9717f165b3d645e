/*
 * Describes one row of a second grass area table with the same nine members as the other grass
 * area rows: ID, level, seat count, three floats and three strings. ReadRow fills them from a
 * DataStreamReader, using an index array whose values correspond to the numbers GetFieldHeadIndex
 * assigns to each header name.
 */
namespace SydaTia.Game
{
	using System.Collections.Generic;
	using Ixberex;

	public class TDGrassAreaB
	{
		private EInt m_ID = 0; 
		private EInt m_Level = 0; 
		private string m_Cost; 
		private EInt m_SeatNum = 0; 
		private EFloat m_EatTime = 0f; 
		private EFloat m_EatTimeSpeed = 0f; 
		private string m_Price; 
		private string m_Profit; 
		private EFloat m_Band = 0f; 

		public TDGrassAreaB()
		{
		}

		public void Reset()
		{
		}

		public int iD{ get { return m_ID; } }
		public int level{ get { return m_Level; } }
		public string cost{ get { return m_Cost; } }
		public int seatNum{ get { return m_SeatNum; } }
		public float eatTime{ get { return m_EatTime; } }
		public float eatTimeSpeed{ get { return m_EatTimeSpeed; } }
		public string price{ get { return m_Price; } }
		public string profit{ get { return m_Profit; } }
		public float band{ get { return m_Band; } }

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int filedIdx = 0;
			while (true)
			{
				filedIdx = dataR.MoreFieldOnRow();
				// A row with no ID field keeps m_ID at 0, and a missing Cost, Price or Profit
				// stays null.
				if(filedIdx == -1) break;
				// Each field position reported by the reader is looked up in filedIndex to pick
				// the member. Positions mapping to no case are passed over by the switch.
				switch (filedIndex[filedIdx])
				{ 
				case 0:
					m_ID = dataR.ReadInt();
					break;
				case 1:
					m_Level = dataR.ReadInt();
					break;
				case 2:
					m_Cost = dataR.ReadString();
					break;
				case 3:
					m_SeatNum = dataR.ReadInt();
					break;
				case 4:
					m_EatTime = dataR.ReadFloat();
					break;
				case 5:
					m_EatTimeSpeed = dataR.ReadFloat();
					break;
				case 6:
					m_Price = dataR.ReadString();
					break;
				case 7:
					m_Profit = dataR.ReadString();
					break;
				case 8:
					m_Band = dataR.ReadFloat();
					break;
				}
			}
		}

		/// <summary>
		/// Each header name maps to the case label ReadRow uses for it. Renumbering one side
		/// without the other sends a column into the wrong member, since the cases are matched by
		/// number alone.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dic = new Dictionary<string, int>(9);
			dic.Add("ID", 0);
			dic.Add("Level", 1);
			dic.Add("Cost", 2);
			dic.Add("SeatNum", 3);
			dic.Add("EatTime", 4);
			dic.Add("EatTimeSpeed", 5);
			dic.Add("Price", 6);
			dic.Add("Profit", 7);
			dic.Add("Band", 8);
			return dic;
		}
	}
}
