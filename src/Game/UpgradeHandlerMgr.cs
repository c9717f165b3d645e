/*
 * Builds one UpgradeHandler per upgrade table row by reflection, from the class name in the row's
 * handler field. The handlers are kept in a list for iteration and in a dictionary keyed by table
 * id. InitAllHandler must run before InitValue or any lookup.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class UpgradeHandlerMgr : TSingleton<UpgradeHandlerMgr>
    {
        private List<UpgradeHandler> m_UpgradeHandlerList;
        private Dictionary<int, UpgradeHandler> m_UpgradeHandlerDic;

        public List<UpgradeHandler> upgradeHandlerList
        {
            get
            {
                return m_UpgradeHandlerList;
            }
        }

        public void InitAllHandler()
        {
            m_UpgradeHandlerList = new List<UpgradeHandler>();
            m_UpgradeHandlerDic = new Dictionary<int, UpgradeHandler>();

            List<TDUpgradeItem> dataList = TDUpgradeItemTable.dataList;

            for (int i = 0; i < dataList.Count; i++)
            {
                TDUpgradeItem itemData = dataList[i];
                UpgradeHandler handler = CreateItemHandler(itemData.handler);

                // Rows with an empty name, an unknown type or a failed construction are skipped,
                // and a duplicate id makes Dictionary.Add throw.
                if (handler == null) { continue; }

                m_UpgradeHandlerList.Add(handler);
                m_UpgradeHandlerDic.Add(itemData.id, handler);
            }
        }

        public void InitValue()
        {
            for (int i = 0; i < m_UpgradeHandlerList.Count; i++)
            {
                m_UpgradeHandlerList[i].InitValue();
            }
        }

        private static UpgradeHandler CreateItemHandler(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                return null;
            }

            // Type.GetType needs a namespace-qualified name, plus the assembly name for a class
            // outside the calling assembly and mscorlib.
            Type type = Type.GetType(className);

            if (type == null)
            {
                Log.e("Not Find Handler Class:" + className);
                return null;
            }

            try
            {
                // Passing true allows a non-public parameterless constructor, and a type that is
                // not an UpgradeHandler yields null through the as cast.
                return Activator.CreateInstance(type, true) as UpgradeHandler;
            }
            catch (Exception e)
            {
                Log.e(e);
            }
            return null;
        }

        public UpgradeHandler GetUpgradeHandlerByID(int ID)
        {
            // ID is the table id, so a skipped row does not shift the rows after it.
            return m_UpgradeHandlerDic[ID];
        }
    }
}
