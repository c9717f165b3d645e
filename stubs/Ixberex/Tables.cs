// Replacement for the Ixberex framework: table metadata, the reader of tab-separated table files, and the module that loads them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Ixberex
{
    public delegate void DTableOnParse(byte[] fileData);

    // Table "X" is the file data/X.txt beside the program.
    public class TDTableMetaData
    {
        public DTableOnParse onParse { get; private set; }

        public string tableName { get; private set; }

        public TDTableMetaData(DTableOnParse parse, string fileName)
        {
            onParse = parse;
            tableName = fileName;
        }
    }

    // UTF-8 text: a header line of column names, then one row a line, fields split by tabs; empty
    // lines are skipped. An empty field reads as 0, 0f or "".
    public class DataStreamReader
    {
        private readonly string[] m_Head;
        private readonly List<string[]> m_Rows = new List<string[]>();
        private int m_Row;
        private int m_Field = -1;

        public DataStreamReader(byte[] fileData)
        {
            m_Head = new string[0];
            foreach (string line in Encoding.UTF8.GetString(fileData).TrimStart('\uFEFF').Split('\n'))
            {
                string text = line.TrimEnd('\r');
                if (text.Trim().Length == 0)
                {
                    continue;
                }
                if (m_Head.Length == 0)
                {
                    m_Head = text.Split('\t');
                }
                else
                {
                    m_Rows.Add(text.Split('\t'));
                }
            }
        }

        public int GetRowCount() { return m_Rows.Count; }

        // For each file column, the number headIndex gives its name, or -1 for an unknown column.
        public int[] GetFieldIndex(Dictionary<string, int> headIndex)
        {
            int[] res = new int[m_Head.Length];
            for (int i = 0; i < res.Length; i++)
            {
                int index;
                res[i] = headIndex.TryGetValue(m_Head[i].Trim(), out index) ? index : -1;
            }
            return res;
        }

        // Steps to the next field of the row and returns its column, or -1 at the row's end, after
        // which the next call starts on the next row. Fields beyond the header are left out.
        public int MoreFieldOnRow()
        {
            m_Field++;
            if (m_Row < m_Rows.Count && m_Field < Math.Min(m_Rows[m_Row].Length, m_Head.Length))
            {
                return m_Field;
            }
            m_Row++;
            m_Field = -1;
            return -1;
        }

        public int ReadInt()
        {
            string s = ReadString();
            return s.Length == 0 ? 0 : int.Parse(s, CultureInfo.InvariantCulture);
        }

        public float ReadFloat()
        {
            string s = ReadString();
            return s.Length == 0 ? 0f : float.Parse(s, CultureInfo.InvariantCulture);
        }

        public string ReadString() { return m_Rows[m_Row][m_Field]; }
    }

    // Loads every table of the game's registry from the data folder at once when added.
    public class TableModule : AbstractModule
    {
        public bool isTableLoadFinish { get; private set; }

        protected override void OnComAwake()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "data");
            foreach (TDTableMetaData table in SydaTia.Game.TDTableConfig.allTableArray)
            {
                string file = Path.Combine(folder, table.tableName + ".txt");
                if (File.Exists(file))
                {
                    table.onParse(File.ReadAllBytes(file));
                }
                else
                {
                    Log.e("Table file missing: " + file);
                }
            }
            isTableLoadFinish = true;
        }
    }
}
