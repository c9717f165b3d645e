/*
 * Holds one row of the TaskFood table: an integer id and five strings. ReadRow sets them from a
 * DataStreamReader, and they are only readable through properties afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDTaskFood
	{
		public TDTaskFood()
		{

		}

		public void Reset()
		{

		}

		public int iD {
			get{
				return m_ID;
			}
		}

		public string taskType {
			get{
				return m_TaskType;
			}
		}

		public string title {
			get{
				return m_Title;
			}
		}

		public string description {
			get{
				return m_Description;
			}
		}

		public string goal {
			get{
				return m_Goal;
			}
		}

		public string reward {
			get{
				return m_Reward;
			}
		}

		private EInt m_ID = 0;
		private string m_TaskType;
		private string m_Title;
		private string m_Description;
		private string m_Goal;
		private string m_Reward;

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{

			var columnIndex = 0;

			while ((columnIndex = dataR.MoreFieldOnRow()) != -1) {
				
				// The reader reports a column position, and filedIndex converts it to a field
				// number. Field numbers with no matching case leave every field unchanged.
				switch (filedIndex[columnIndex]) {
				case 0:
					m_ID = dataR.ReadInt();
					break;

				case 1:
					m_TaskType = dataR.ReadString();
					break;

				case 2:
					m_Title = dataR.ReadString();
					break;

				case 3:
					m_Description = dataR.ReadString();
					break;

				case 4:
					m_Goal = dataR.ReadString();
					break;

				case 5:
					m_Reward = dataR.ReadString();
					break;

				}
			}
		}

		/// <summary>
		/// The numbers must stay in step with the case labels in ReadRow; the names are matched
		/// against the file's headers.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var filedIndex = new Dictionary<string, int>(6);
			filedIndex.Add("ID",0);
			filedIndex.Add("TaskType",1);
			filedIndex.Add("Title",2);
			filedIndex.Add("Description",3);
			filedIndex.Add("Goal",4);
			filedIndex.Add("Reward",5);
			return filedIndex;
		}
	}
}
