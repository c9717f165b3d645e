/*
 * Holds one row of the level table: ID, level, experience and level-bonus strings, and an integer
 * sec value. ReadRow assigns fields as MoreFieldOnRow walks the columns, and GetFieldHeadIndex
 * gives the name-to-number map that decides which case each column hits.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDLevel
	{
		private EInt m_ID = 0;
		private EInt m_Level = 0;
		/// <summary>
		/// Exp and LevelBonus stay as raw strings, and nothing in this class parses them.
		/// </summary>
		private string m_Exp;
		private string m_LevelBonus;
		private EInt m_Sec = 0;

		public TDLevel()
		{ 
		}

		public void Reset()
		{
		}

		public int iD { get { return m_ID; } }
		public int level { get { return m_Level; } }		
		public string exp { get { return m_Exp; } }		
		public string levelBonus { get { return m_LevelBonus; } }		
		public int sec { get { return m_Sec; } }

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int column = 0;
			while(-1 != (column = dataR.MoreFieldOnRow()))
			{
				switch(filedIndex[column])
				{
					case 0:m_ID = dataR.ReadInt();break;
					case 1:m_Level = dataR.ReadInt();break;
					case 2:m_Exp = dataR.ReadString();break;
					case 3:m_LevelBonus = dataR.ReadString();break;
					case 4:m_Sec = dataR.ReadInt();break;
				}
			}
		}

		/// <summary>
		/// The numbers must match the switch cases in ReadRow; any header missing here is never
		/// read.
		/// </summary>
		public static Dictionary<string,int> GetFieldHeadIndex()
		{
			Dictionary<string,int> res = new Dictionary<string,int>(5);
				res.Add("ID",0);
				res.Add("Level",1);
				res.Add("Exp",2);
				res.Add("LevelBonus",3);
				res.Add("Sec",4);
			return res;
		}
	}
}
