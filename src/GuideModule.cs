/*
 * Module that starts the in-game guide when AppConfig enables it. It registers the game's trigger
 * and command types with GuideMgr and then starts guide tracking.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia
{
	namespace Game
    {
        public class GuideModule : AbstractModule
        {
            public GuideModule()
            {

            }

            /// <summary>
            /// Does nothing while isGuideActive is false. Otherwise the trigger and command types
            /// are registered before StartGuideTrack, so GuideMgr already holds them when tracking
            /// begins.
            /// </summary>
            public void StartGuide()
            {
                if (!AppConfig.S.isGuideActive)
                {
                    return;
                }
                this.InitCustomTrigger();
                this.InitCustomCommand();
                TMonoSingleton<GuideMgr>.S.StartGuideTrack();
            }

            private void InitCustomCommand()
            {
                TMonoSingleton<GuideMgr>.S.RegisterGuideCommand(typeof(GuideTipsCommand));
                TMonoSingleton<GuideMgr>.S.RegisterGuideCommand(typeof(RestaurantCommand));
                TMonoSingleton<GuideMgr>.S.RegisterGuideCommand(typeof(ChefGuideCommand));
            }

            /// <summary>
            /// This is empty, so adding the module does not start the guide; StartGuide has to be
            /// called.
            /// </summary>
            protected override void OnComAwake()
            {

            }

            protected void InitCustomTrigger()
            {
                TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(RestaurantUpTrigger));
                TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(DelayTrigger));
                TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(ADBoradUpdateTrigger));
                TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(ChefMergeTrigger));
                TMonoSingleton<GuideMgr>.S.RegisterGuideTrigger(typeof(TouchPeopleTrigger));
            }
            
        }
    }
}
