/*
 * Holds one data-table row with an integer ID and three text values: Country, Flag and
 * UnlockMoney. ReadRow fills them from a DataStreamReader using the column numbers defined in
 * GetFieldHeadIndex.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDReborn
	{
		private EInt m_ID = 0;
		private string m_Country;
		private string m_Flag;
		/// <summary>
		/// Kept as the text read from the file; nothing here converts it to a number.
		/// </summary>
		private string m_UnlockMoney;

		public TDReborn()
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
	
		public string country
		{
			get
			{
				return m_Country;
			}
		}

		public string flag
		{
			get
			{
				return m_Flag;
			}
		}

		public string unlockMoney
		{
			get
			{
				return m_UnlockMoney;
			}
		}
	
		/// <summary>
		/// For example, if filedIndex[0] is 2, the first value on the row is read as text into
		/// m_Flag. The loop ends when MoreFieldOnRow returns -1.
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
					m_Country = dataR.ReadString();
					break;
				case 2:
					m_Flag = dataR.ReadString();
					break;
				case 3:
					m_UnlockMoney = dataR.ReadString();
					break;
				}				
			}
			while (true);
		}
	
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string,int> d = new Dictionary<string, int>(4);
			
			d.Add("ID", 0);
			d.Add("Country", 1);
			d.Add("Flag", 2);
			d.Add("UnlockMoney", 3);
			
			return d;
		}
	}
}
