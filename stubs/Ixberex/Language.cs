// Replacement for the Ixberex framework: the language table (data/language.txt, columns Key and Value).
using System.Collections.Generic;

namespace Ixberex
{
    public static class TDLanguageTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "language");
        public static TDTableMetaData metaData { get { return m_MetaData; } }

        private static readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

        public static void Parse(byte[] fileData)
        {
            m_Values.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int[] fIndex = dataR.GetFieldIndex(new Dictionary<string, int> { { "Key", 0 }, { "Value", 1 } });
            for (int row = dataR.GetRowCount(); row > 0; row--)
            {
                string key = "", value = "";
                int column;
                while (-1 != (column = dataR.MoreFieldOnRow()))
                {
                    switch (fIndex[column])
                    {
                        case 0: key = dataR.ReadString(); break;
                        case 1: value = dataR.ReadString(); break;
                    }
                }
                m_Values[key] = value;
            }
        }

        // A missing key answers itself, with a warning.
        public static string Get(string key)
        {
            string value;
            if (m_Values.TryGetValue(key, out value))
            {
                return value;
            }
            Log.w("TDLanguageTable: no text for " + key);
            return key;
        }
    }
}
