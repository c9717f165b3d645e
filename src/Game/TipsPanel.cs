/*
 * Shows a multi-page tip. args[0] is the array of pages, args[1] the root offset, and args[2] an
 * optional Action to run when the player finishes. The next button advances the pages; on the last
 * page it is swapped for the end button, which closes the panel and then runs the callback. The
 * close button closes the panel without running the callback. A looping sideways tween on
 * m_AnimeTrs is created once and killed when the panel is destroyed.
 */
using System;
using UnityEngine;
using Ixberex;
using SydaTia.Game;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class TipsPanel : AbstractPanel
    {
        [SerializeField]
        private Text m_GuideTips;
        [SerializeField]
        private Transform m_Root;
        [SerializeField]
        private Button m_NextPageBtn;
        [SerializeField]
        private Button m_EndBtn;
        [SerializeField]
        private Button m_CloseBtn;
        [SerializeField]
        private Vector3 m_Offset;
        [SerializeField]
        private Transform m_AnimeTrs;

        private int m_TextIndex;
        /// <summary>
        /// Kept between opens: an open with fewer than three arguments reuses the previous
        /// callback.
        /// </summary>
        private Action m_EndCallBack;
        private string[] m_listString;
        private Tweener m_Tween;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_NextPageBtn.onClick.AddListener(OnNextBtnClick);
            m_EndBtn.onClick.AddListener(OnEndBtnClick);
            m_CloseBtn.onClick.AddListener(CloseSelfPanel);
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
            m_NextPageBtn.onClick.RemoveAllListeners();
            m_EndBtn.onClick.RemoveAllListeners();
            m_CloseBtn.onClick.RemoveAllListeners();
            m_Tween.Kill();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            if (args.Length > 0)
            {
                m_listString = (string[])args[0];
            }

            if (args.Length > 1)
            {
                m_Offset = (Vector3)args[1];
            }

            if (args.Length > 2)
            {
                // The as cast yields null when args[2] is not an Action, and the end handler
                // checks for null before invoking.
                m_EndCallBack = args[2] as Action;
            }

            m_Root.transform.localPosition = m_Offset;

            // m_listString must be set by now, or this indexing throws. Each open starts at the
            // first page.
            m_TextIndex = 0;
            m_GuideTips.text = m_listString[m_TextIndex];
            m_EndBtn.gameObject.SetActive(false);
            m_NextPageBtn.gameObject.SetActive(true);

            // A one-page array shows the end button straight away. For example, with Length 1 the
            // test is 0 >= 0.
            if (m_TextIndex >= m_listString.Length - 1)
            {
                m_NextPageBtn.gameObject.SetActive(false);
                m_EndBtn.gameObject.SetActive(true);
            }

            // The tween loops forever, so it is built only once; reopening the panel does not
            // stack extra tweens.
            if (m_Tween == null)
            {
                // Moves the object 10 units along local X over 0.5 s and back again, repeating as
                // a yoyo.
                m_Tween = m_AnimeTrs.DOBlendableLocalMoveBy(new Vector3(10, 0, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);
            }
        }

        private void OnNextBtnClick()
        {
            m_TextIndex++;
            // With 3 pages the first click reaches index 1 (1 >= 2 is false), and the second
            // reaches index 2, which swaps in the end button.
            if (m_TextIndex >= m_listString.Length - 1)
            {
                m_NextPageBtn.gameObject.SetActive(false);
                m_EndBtn.gameObject.SetActive(true);
            }
            m_GuideTips.text = m_listString[m_TextIndex];
        }

        private void OnEndBtnClick()
        {
            // The panel closes before the callback runs, so the callback sees the panel already
            // closed.
            CloseSelfPanel();
            if (m_EndCallBack != null)
            {
                m_EndCallBack.Invoke();
            }
        }
    }
}
