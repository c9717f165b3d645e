/*
 * Startup node that loads ad data and adds the UI data, input, common resource, guide and gameplay
 * modules in that order. It also initialises ColorModule and SignSystem and runs the security
 * check.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia
{
    namespace Game
    {
        public class InitModuleNode : ExecuteNode
        {

            public InitModuleNode()
            {

            }

            public override void OnBegin()
            {
                Log.i("ExecuteNode:" + GetType().Name);

                TSingleton<AdsMgr>.S.InitAllAdData();
                GameMgr.S.AddCom<UIDataModule>();
                GameMgr.S.AddCom<InputModule>();
                GameMgr.S.AddCom<CommonResModule>();
                GameMgr.S.AddCom<GuideModule>();
                TSingleton<ColorModule>.S.Init();

                GameMgr.S.AddCom<GameplayMgr>();
                
                TSingleton<SignSystem>.S.InitSignSystem();
                TSingleton<SecurityMgr>.S.DoSecurityChecker();
                
                // All work is done in OnBegin, so the node finishes immediately.
                isFinish = true;
            }
        }
    }
}
