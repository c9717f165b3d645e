/*
 * Holds one row of a colour config table: an integer ID and three strings, exposed only through
 * getters. ReadRow fills the row from a DataStreamReader, and GetFieldHeadIndex supplies the
 * header names mapped to the case numbers that ReadRow switches on.
 */
namespace SydaTia.Game
{
	using System.Collections.Generic;
	using Ixberex;

//----------------------------------------------------TDColorConfig------------------------------------------------------

	public class TDColorConfig
	{
		private EInt m_ID = 0; 
		private string m_ColorA; 
		private string m_ColorB; 
		private string m_ColorC; 

		public TDColorConfig()
		{
		}

		public void Reset()
		{
		}

		public int iD{ get { return m_ID; } }
		public string colorA{ get { return m_ColorA; } }
		public string colorB{ get { return m_ColorB; } }
		public string colorC{ get { return m_ColorC; } }

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int filedIdx = 0;
			while (true)
			{
				// MoreFieldOnRow returning -1 ends the row. A field the row does not supply keeps
				// its default: 0 for the ID and null for each colour string.
				filedIdx = dataR.MoreFieldOnRow();
				if(filedIdx == -1) break;
				switch (filedIndex[filedIdx])
				{ 
				case 0:
					m_ID = dataR.ReadInt();
					break;
				case 1:
					m_ColorA = dataR.ReadString();
					break;
				case 2:
					m_ColorB = dataR.ReadString();
					break;
				case 3:
					m_ColorC = dataR.ReadString();
					break;
				}
			}
		}

		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dic = new Dictionary<string, int>(4);
			dic.Add("ID", 0);
			dic.Add("ColorA", 1);
			dic.Add("ColorB", 2);
			dic.Add("ColorC", 3);
			return dic;
		}
	}
}
