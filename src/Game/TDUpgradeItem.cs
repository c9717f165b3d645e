/*
 * Holds one row of the "upgrade_item" table: an integer Id and UnlockLevel plus seven text values,
 * including Handler, ButtonUpdater and UpgradeTable. ReadRow fills the fields from a
 * DataStreamReader by column number, and GetFieldHeadIndex defines those numbers by header name.
 * Unlike the other row types here, the key property is spelled id and its header is "Id".
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDUpgradeItem
	{
		private EInt m_Id = 0;
		private string m_Key;
		private string m_Icon;
		private EInt m_UnlockLevel = 0;
		private string m_Description;
		private string m_Handler;
		private string m_ButtonUpdater;
		private string m_UpgradeTable;
		/// <summary>
		/// Kept as text; nothing here converts it to a number.
		/// </summary>
		private string m_UnlockMoney;

		public TDUpgradeItem()
		{
		}
	
		public void Reset()
		{
		}
	
		public int id
		{
			get
			{
				return m_Id;
			}
		}
	
		public string key
		{
			get
			{
				return m_Key;
			}
		}

		public string icon
		{
			get
			{
				return m_Icon;
			}
		}
	
		public int unlockLevel
		{
			get
			{
				return m_UnlockLevel;
			}
		}

		public string description
		{
			get
			{
				return m_Description;
			}
		}

		public string handler
		{
			get
			{
				return m_Handler;
			}
		}

		public string buttonUpdater
		{
			get
			{
				return m_ButtonUpdater;
			}
		}

		public string upgradeTable
		{
			get
			{
				return m_UpgradeTable;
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
		/// The nine cases match the nine names in GetFieldHeadIndex. For example, if filedIndex[0]
		/// is 3, the first value on the row is read as an int into m_UnlockLevel.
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
					m_Id = dataR.ReadInt();
					break;
				case 1:
					m_Key = dataR.ReadString();
					break;
				case 2:
					m_Icon = dataR.ReadString();
					break;
				case 3:
					m_UnlockLevel = dataR.ReadInt();
					break;
				case 4:
					m_Description = dataR.ReadString();
					break;
				case 5:
					m_Handler = dataR.ReadString();
					break;
				case 6:
					m_ButtonUpdater = dataR.ReadString();
					break;
				case 7:
					m_UpgradeTable = dataR.ReadString();
					break;
				case 8:
					m_UnlockMoney = dataR.ReadString();
					break;
				}				
			}
			while (true);
		}
	
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string,int> d = new Dictionary<string, int>(9);
			
			d.Add("Id", 0);
			d.Add("Key", 1);
			d.Add("Icon", 2);
			d.Add("UnlockLevel", 3);
			d.Add("Description", 4);
			d.Add("Handler", 5);
			d.Add("ButtonUpdater", 6);
			d.Add("UpgradeTable", 7);
			d.Add("UnlockMoney", 8);
			
			return d;
		}
	}
}
