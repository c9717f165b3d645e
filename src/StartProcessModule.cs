/*
 * Builds the startup process from four execute nodes appended in a fixed order: environment setup,
 * table loading, module setup and login.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia
{
    namespace Game
    {
        public class StartProcessModule : AbstractStartProcess
        {

            public StartProcessModule()
            {

            }

            protected override void InitExechuteContainer()
            {
                this.Append(new InitEnvironmentNode());
                this.Append(new LoadTableNode());
                this.Append(new InitModuleNode());
                this.Append(new LoginNode());
            }
        }
    }
}
