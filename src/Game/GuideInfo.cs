/*
 * Tracks a done flag for each row of the guide table and maps guide keys to their table rows. Init
 * sets up a new player. OnLoadFinish pads saved flags to the table size and builds the key lookup,
 * so it must run before GetIDFromKey.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class GuideInfo : IDataClass
    {
        public List<bool> Guidelist;

        Dictionary<string, TDMyguide> m_DataDic;

        public GuideInfo()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void Init()
        {
            Guidelist = new List<bool>();
            for (int i = 0; i < TDMyguideTable.count; i++)
            {
                Guidelist.Add(false);
            }
        }

        public void OnLoadFinish()
        {
            if (Guidelist == null)
            {
                Guidelist = new List<bool>();
            }
            // Guides added to the table after the save start as not done.
            if (TDMyguideTable.count > Guidelist.Count)
            {
                int index = Guidelist.Count;
                for (int i = index; i < TDMyguideTable.count; i++)
                {
                    Guidelist.Add(false);
                }
            }

            m_DataDic = new Dictionary<string, TDMyguide>();
            for (int i = 0; i < TDMyguideTable.count; i++)
            {
                // Dictionary.Add throws if two rows share a key.
                m_DataDic.Add(TDMyguideTable.GetData(i).key, TDMyguideTable.GetData(i));
            }
        }

        public void SetIsGuide(int index)
        {
            Guidelist[index] = true;
            SetDataDirty();
        }

        public bool GetIsGuide(int index)
        {
            return Guidelist[index];
        }

        public int GetIDFromKey(string key)
        {
            // Throws KeyNotFoundException for a key not in the table.
            return m_DataDic[key].id;
        }
    }
}
