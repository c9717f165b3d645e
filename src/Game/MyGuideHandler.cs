/*
 * Base guide handler whose defaults do nothing: Init and ShowMyGuide are empty, and IsReady
 * returns false.
 */
namespace SydaTia.Game
{
public class MyGuideHandler{

        public int m_GuideId;
        public virtual void Init()
        {

        }

        //  如果需要引导，就创建操作，如果不需要则不执行
        public virtual bool IsReady()
        {
            return false;
        }

        //如果需要引导，就创建操作，如果不需要则不执行
        public virtual void ShowMyGuide()
        {

        }
    }
}
