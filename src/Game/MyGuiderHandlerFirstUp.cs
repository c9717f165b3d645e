/*
 * Guide handler whose overrides all defer to MyGuideHandler, so it behaves like the base: IsReady
 * stays false and showing does nothing.
 */
using UnityEngine;
namespace SydaTia.Game
{
    public class MyGuiderHandlerFirstUp : MyGuideHandler
    {
        public override void Init()
        {
            base.Init();
        }

        //  如果需要引导，就创建操作，如果不需要则不执行
        public override bool IsReady()
        {
            return base.IsReady();
        }

        //如果需要引导，就创建操作，如果不需要则不执行
        public override void ShowMyGuide()
        {
            base.ShowMyGuide();
        }
    }
}
