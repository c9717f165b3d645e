/*
 * Holds one row of an achievement table, an integer id and a process string. ReadRow fills it from
 * a DataStreamReader row, using the column numbers that GetFieldHeadIndex gives each header name.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class TDAchievementType
    {
        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        private string m_Process;
        public string process { get { return m_Process; } }
        public void Reset()
        {
        }
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            // Reads fields until MoreFieldOnRow returns -1. A field whose mapped column is neither
            // 0 nor 1 gets no Read call and is ignored.
            while((field = dataR.MoreFieldOnRow()) != -1) {
                switch(filedIndex[field])
                {
                    case 0:
                    {
                        m_Id = dataR.ReadInt();
                        break;
                    }
                    case 1:
                    {
                        m_Process = dataR.ReadString();
                        break;
                    }
                default: break;
                }
            }
        }
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            return new Dictionary<string, int>{
                { "Id", 0 },
                { "Process", 1 },
            };
        }
    }
}
