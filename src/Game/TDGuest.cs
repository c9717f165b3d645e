/*
 * Holds one row of the guest table: ID, level, a cost string and the two floats num and numCalc.
 * ReadRow fills the fields column by column, and GetFieldHeadIndex supplies the
 * header-name-to-field-number map the reader relies on.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDGuest
	{
		private EInt m_ID = 0;
		private EInt m_Level = 0;
		private string m_Cost;
		private EFloat m_Num = 0;
		private EFloat m_NumCalc = 0;

		public TDGuest()
		{ 
		}

		public void Reset()
		{
		}

		public int iD { get { return m_ID; } }
		public int level { get { return m_Level; } }		
		public string cost { get { return m_Cost; } }		
		public float num { get { return m_Num; } }
		public float numCalc { get { return m_NumCalc; } }

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int column = 0;
			// Loops until MoreFieldOnRow returns -1. Unmapped field numbers fall through the
			// switch, leaving their field at its default: 0, or null for cost.
			while(-1 != (column = dataR.MoreFieldOnRow()))
			{
				switch(filedIndex[column])
				{
					case 0:m_ID = dataR.ReadInt();break;
					case 1:m_Level = dataR.ReadInt();break;
					case 2:m_Cost = dataR.ReadString();break;
					case 3:m_Num = dataR.ReadFloat();break;
					case 4:m_NumCalc = dataR.ReadFloat();break;
				}
			}
		}

		public static Dictionary<string,int> GetFieldHeadIndex()
		{
			Dictionary<string,int> res = new Dictionary<string,int>(5);
				res.Add("ID",0);
				res.Add("Level",1);
				res.Add("Cost",2);
				res.Add("Num",3);
				res.Add("NumCalc",4);
			return res;
		}
	}
}
