/*
 * Tutorial guide steps that point at part of the UI. SetParam takes the step's parameters, OnStart
 * finds the UI nodes and opens a guide or tips panel, and OnFinish closes that panel again.
 * ChefGuideCommand ends its step when an OnChefGuideEnd event arrives, and RestaurantCommand ends
 * its step when its target button is clicked. GuideTipsCommand only shows text and never calls
 * FinishStep itself. RestaurantCommand also pushes the camera to a given Z while it is active and
 * sends OnGuideNextRefresh when it finishes.
 */
using System;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Takes three IUINodeFinder parameters: the highlighted target, the start node and the end
    /// node.
    /// </summary>
    public class ChefGuideCommand : AbstractGuideCommand
    {
        private IUINodeFinder m_Finder;
        private IUINodeFinder m_StartFinder;
        private IUINodeFinder m_EndFinder;
        Vector3 m_Offset;
        Button GuideBtn;
        Transform Start;
        Transform End;
        
        bool m_NeedHide=true;

        public override void SetParam(object[] pv)
        {

            if (pv.Length == 0)
            {
                Log.w("GuideHandCommand Init With Invalid Param.");
                return;
            }

            try
            {
                // With fewer than three entries the finders stay unset, and an entry of another
                // type becomes null through the as cast instead of throwing.
                if (pv.Length > 2)
                {
                    m_Finder = pv[0] as IUINodeFinder;
                    m_StartFinder = pv[1] as IUINodeFinder;
                    m_EndFinder = pv[2] as IUINodeFinder;
                }
            }
            catch (Exception e)
            {
                Log.e(e);
            }
        }

        protected override void OnStart()
        {
            RectTransform target = m_Finder.FindNode(false) as RectTransform;
            Start = m_StartFinder.FindNode(false);
            End = m_EndFinder.FindNode(false);
            // A missing target returns before the event listener is registered and before the
            // panel opens.
            if (target == null)
            {
                Debug.Log("目标点为空");
                return;
            }

            // Registered here and removed in OnFinish; any OnChefGuideEnd event that arrives in
            // between ends the step, whatever its arguments.
            TSingleton<EventSystem>.S.Register(EventID.OnChefGuideEnd, OnEventListerner);
            TMonoSingleton<UIShowControl>.S.OpenMyGuidePanel2Move(target,Start,End);
        }
        protected override void OnFinish(bool forceClean)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.MyGuidePanel);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnChefGuideEnd, OnEventListerner);
        }

        void OnGuideBtnClick()
        {
            FinishStep();
        }

        void OnEventListerner(int key, params object[] args)
        {
            FinishStep();
            

        }
    }
    /// <summary>
    /// pv[0] is a key into the language table, and the optional pv[1] is an offset string that
    /// Helper.String2Vector3 parses with '|' as separator.
    /// </summary>
    public class GuideTipsCommand : AbstractGuideCommand
    {
        string m_TipsKey;
        bool m_FinishStep;
        Vector3 m_Offset;

        public override void SetParam(object[] pv)
        {

            if (pv.Length == 0)
            {
                Log.w("PlayAudioCommand Init With Invalid Param.");
                return;
            }
            // An entry that is not a string makes this cast throw out of SetParam, because no try
            // block surrounds it.
            m_TipsKey = (string)pv[0];
            if (pv.Length > 1)
            {
                m_Offset = Helper.String2Vector3((string)pv[1], '|');
            }

        }

        protected override void OnStart()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.GuideTipsPanel, null, TDLanguageTable.Get(m_TipsKey), m_Offset);
        }
        protected override void OnFinish(bool forceClean)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.GuideTipsPanel);

        }

    }

    /// <summary>
    /// pv[0] is the finder, pv[1] a bool string for m_NeedHide, the optional pv[2] a float camera
    /// Z, and the optional pv[3] a '|'-separated world position for the button.
    /// </summary>
    public class RestaurantCommand : AbstractGuideCommand
    {
        private IUINodeFinder m_Finder;
        Vector3 m_Offset;
        Button GuideBtn;
        float m_OffsetZ;
        bool m_NeedHide = true;
        private Vector3 m_UIChangeOffset = Vector3.zero;
        public override void SetParam(object[] pv)
        {

            if (pv.Length == 0)
            {
                return;
            }
            // A parse or index failure is logged and leaves the later fields at their defaults;
            // with a single entry, pv[1] throws, so m_NeedHide stays true and m_OffsetZ stays 0.
            try
            {
                m_Finder = pv[0] as IUINodeFinder;
                m_NeedHide = Helper.String2Bool((string)pv[1]);
                if (pv.Length > 2)
                {
                    m_OffsetZ = float.Parse((string)pv[2]);
                }
                if (pv.Length>3)
                {
                    m_UIChangeOffset = Helper.String2Vector3((string)pv[3], '|');
                }
            }
            catch (Exception e)
            {
                Log.e(e);
            }
        }

        protected override void OnStart()
        {
            RectTransform target = m_Finder.FindNode(false) as RectTransform;
            if (target == null)
            {
                Debug.Log("目标点为空");
                return;
            }
            
            // Unity's Object-to-bool conversion treats a missing component as false, so a Button
            // is added only when the target has none.
            if (!(GuideBtn = target.GetComponent<Button>()))
            {
                GuideBtn = target.gameObject.AddComponent<Button>();
            }
            // With m_NeedHide set, the step switches the button and its Image on here and OnFinish
            // switches them off again.
            if (m_NeedHide)
            {
                GuideBtn.gameObject.SetActive(true);
                GuideBtn.enabled = true;
                GuideBtn.GetComponent<Image>().enabled = true;
            }
            TMonoSingleton<CameraControl>.S.GetComponentInChildren<CameraCtrl>().AppointZ(true,m_OffsetZ);
            // A zero vector counts as unset; otherwise the world point is mapped through the main
            // and UI cameras onto the button's transform.
            if (m_NeedHide&&m_UIChangeOffset!=Vector3.zero)
            {
                Debug.Log("初始世界坐标为" + m_UIChangeOffset);
                GameExtensions.ScenePosition2UIPosition(Camera.main, TMonoSingleton<UIShowControl>.S.GetUICamera(), m_UIChangeOffset,GuideBtn.transform);
            }

            GuideBtn.onClick.AddListener(OnGuideBtnClick);
            TMonoSingleton<UIShowControl>.S.OpenMyGuidePanel(target);
        }
        protected override void OnFinish(bool forceClean)
        {
            GuideBtn.onClick.RemoveListener(OnGuideBtnClick);
            // On a forced clean the button stays visible, but the listener, the camera Z and the
            // panel are still reset.
            if (m_NeedHide && !forceClean)
            {
                GuideBtn.gameObject.SetActive(false);
                GuideBtn.GetComponent<Image>().enabled = false;
                GuideBtn.enabled = false;
            }
            TMonoSingleton<CameraControl>.S.GetComponentInChildren<CameraCtrl>().AppointZ(false,0);
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.MyGuidePanel);
            TSingleton<EventSystem>.S.Send(EventID.OnGuideNextRefresh);
        }

        void OnGuideBtnClick()
        {
            FinishStep();
        }
    }
}
