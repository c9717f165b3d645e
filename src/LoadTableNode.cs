/*
 * Startup node that adds the TableModule when it begins. On each execute it stays unfinished until
 * that module reports that its tables are loaded.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia
{
    namespace Game
    {
        public class LoadTableNode : ExecuteNode
        {


            TableModule m_TableModule;

            public LoadTableNode()
            {

            }

            public override void OnBegin()
            {
                Log.i("ExecuteNode:" + GetType().Name);

                this.m_TableModule = GameMgr.S.AddCom<TableModule>();
            }

            public override void OnExecute()
            {
                isFinish = m_TableModule.isTableLoadFinish;
            }
        }
    }
}
