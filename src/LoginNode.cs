/*
 * Startup node that only logs its name and marks itself finished on its first execute.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia
{
    namespace Game
    {
        public class LoginNode : ExecuteNode
        {

            public LoginNode()
            {

            }

            public override void OnExecute()
            {
                Log.i("ExecuteNode:" + GetType().Name);

                this.isFinish = true;
            }
        }
    }
}
