/*
 * Holds one row of the "parksad" data table: an ID, a level, a cost and a timing value with its
 * display text. ReadRow fills the private fields from a DataStreamReader. GetFieldHeadIndex
 * supplies the header-name-to-number map that TDParksadTable passes to GetFieldIndex to build the
 * array ReadRow switches on.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDParksad
	{
		private EInt m_ID = 0;
		private EInt m_ParkADLevel = 0;
		/// <summary>
		/// The cost is kept as the text read from the file; nothing here converts it to a number.
		/// </summary>
		private string m_ParkADCost;
		private EFloat m_TaktTime = 0f;
		private string m_TaktTimeText;

		public TDParksad()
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
	
		public int parkADLevel
		{
			get
			{
				return m_ParkADLevel;
			}
		}

		public string parkADCost
		{
			get
			{
				return m_ParkADCost;
			}
		}
	
		public float taktTime
		{
			get
			{
				return m_TaktTime;
			}
		}

		public string taktTimeText
		{
			get
			{
				return m_TaktTimeText;
			}
		}
	
		/// <summary>
		/// Reads values until MoreFieldOnRow returns -1, and filedIndex turns the reported column
		/// position into a case number. For example, if filedIndex[2] is 3, the third value on the
		/// row is read as a float into m_TaktTime.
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
					m_ParkADLevel = dataR.ReadInt();
					break;
				case 2:
					m_ParkADCost = dataR.ReadString();
					break;
				case 3:
					m_TaktTime = dataR.ReadFloat();
					break;
				case 4:
					m_TaktTimeText = dataR.ReadString();
					break;
				}				
			}
			while (true);
		}
	
		/// <summary>
		/// Each number here must match a case in ReadRow, or that column's value is stored in the
		/// wrong field or not at all.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string,int> d = new Dictionary<string, int>(5);
			
			d.Add("ID", 0);
			d.Add("ParkADLevel", 1);
			d.Add("ParkADCost", 2);
			d.Add("TaktTime", 3);
			d.Add("TaktTimeText", 4);
			
			return d;
		}
	}
}
