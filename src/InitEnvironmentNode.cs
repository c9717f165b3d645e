using UnityEngine;
using System;
using Ixberex;

namespace SydaTia
{
    namespace Game
    {
        /// 初始化游戏环境
        public class InitEnvironmentNode : ExecuteNode
        {

            public InitEnvironmentNode()
            {

            }

            public override void OnBegin()
            {
                Log.i("ExecuteNode:" + GetType().Name);

                TMonoSingleton<ResMgr>.S.InitResMgr();
                AppConfig.S.InitAppConfig();
                RandomHelper.seed = (int)DateTime.Now.Ticks;
                
            #if UNITY_EDITOR || UNITY_OPENGL || !((UNITY_WEBGL || UNITY_IPHONE || UNITY_ANDROID) && !UNITY_EDITOR)
				if (AppConfig.S.dumpToFile)
                {

                }
                #endif

                isFinish = true;
            }
        }
    }
}
