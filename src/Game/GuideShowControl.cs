/*
 * Drives a chain of button guides. ShowGuideByButton opens MyGuidePanel over a real button and
 * listens for its click. The click runs EndGuide, which marks the step done in saved player data.
 * When a next id exists, AutoGuideNext then finds that step's button through TDMyguideTable and
 * shows it. m_IsGuide stays true until a step with a negative next id ends.
 */
using Ixberex;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuideShowControl : TSingleton<GuideShowControl>
    {


        private Button m_Button;
        private int m_GuideIndex;
        public bool m_IsGuide = false;
        private int m_NextGuideId = 0;
        public GuideShowControl()
        {

        }

 
        public void Init()
        {

        }



        public override void OnSingletonInit()
        {
            base.OnSingletonInit();

        }


        public void ShowGuideByButton(RectTransform realButton,int index ,int NextGuideId = -1)
        {
            // Without a Button component nothing is set up and no listener is added, though the
            // log line still runs.
            if (realButton.GetComponent<Button>())
            {
                m_IsGuide = true;
                m_GuideIndex = index;
                m_NextGuideId = NextGuideId;
                TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.MyGuidePanel, null,realButton.rectTransform() );
                m_Button = realButton.GetComponent<Button>();
                m_Button.onClick.AddListener(ButtonClickCall);

            }
            Debug.Log("调用引导面板");
        }

        public void EndGuide()
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID<UIID>(UIID.MyGuidePanel);
            // Removing the listener keeps an old step's button from ending later guides when it is
            // clicked again.
            m_Button.onClick.RemoveListener(ButtonClickCall);
            DataClassHandler<PlayerInfo>.data.guideinfo.SetIsGuide(m_GuideIndex);
            
            if(m_NextGuideId>=0)
            {
                AutoGuideNext(m_NextGuideId);
            }
            else
            {
                m_IsGuide = false;
            }
        }

        private void ButtonClickCall()
        {
            EndGuide();
        }

        private static MyGuideHandler CreateItemHandler(string className)
        {
            if (string.IsNullOrEmpty(className))
                return null;

            Type type = Type.GetType(className);

            if (type == null)
            {
                Log.e("Not Find MyGuideHandler Class:" + className);
                return null;
            }

            try
            {
                // Returns null for an empty name, an unresolved type, a type not derived from
                // MyGuideHandler, or a constructor that throws, which is logged.
                object instance = Activator.CreateInstance(type, true);

                return instance as MyGuideHandler;
            }
            catch (System.Exception e)
            {
                Log.e(e);
            }

            return null;
        }

        private void  AutoGuideNext(int id)
        {
            TMonoSingleton<Timer>.S.Post2Really((int x) => {
                // The row's guidePanel and guideNote name the panel and node to search for; its
                // nexGuideId carries the chain on to the following step.
                Transform trs = UINodeFinder.FindTransformInPanel(TDMyguideTable.GetData(id).guidePanel, TDMyguideTable.GetData(id).guideNote);
                Debug.Log("再引导名称" + trs);
                ShowGuideByButton( trs.rectTransform() , id, TDMyguideTable.GetData(id).nexGuideId);
            }, 0.6f,1);
        }



    }
}
