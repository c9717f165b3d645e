/*
 * Defines one chef row with an ID, a level, a float Additional value and a Picture string, filled
 * column by column from a DataStreamReader. GetFieldHeadIndex supplies the header-to-column
 * numbers that ReadRow's switch expects.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class TDChef
    {
        private EInt m_ID = 0;
        public int iD { get { return m_ID; } }
        private EInt m_Level = 0;
        public int level { get { return m_Level; } }
        private EFloat m_Additional = 0;
        public float additional { get { return m_Additional; } }
        private string m_Picture;
        public string picture { get { return m_Picture; } }
        public void Reset()
        {
        }
        /// <summary>
        /// Walks the current row until MoreFieldOnRow returns -1, and filedIndex turns each field
        /// position into a column number. A number outside 0–3 gets no Read call, leaving that
        /// member at its default of 0 or null.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int field = 0;
            while((field = dataR.MoreFieldOnRow()) != -1) {
                switch(filedIndex[field])
                {
                    case 0:
                    {
                        m_ID = dataR.ReadInt();
                        break;
                    }
                    case 1:
                    {
                        m_Level = dataR.ReadInt();
                        break;
                    }
                    case 2:
                    {
                        m_Additional = dataR.ReadFloat();
                        break;
                    }
                    case 3:
                    {
                        m_Picture = dataR.ReadString();
                        break;
                    }
                default: break;
                }
            }
        }
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            return new Dictionary<string, int>{
                { "ID", 0 },
                { "Level", 1 },
                { "Additional", 2 },
                { "Picture", 3 },
            };
        }
    }
}
