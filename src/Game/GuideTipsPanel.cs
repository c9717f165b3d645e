/*
 * Shows a guide hint panel with its text and position taken from the open arguments: args[0] is
 * the text and args[1] is the offset. Any argument left out keeps its previous value.
 */
using UnityEngine;
using Ixberex;
using SydaTia.Game;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuideTipsPanel : AbstractPanel
    {
        [SerializeField]
        private Text m_GuideTips;
        [SerializeField]
        private Transform m_Root;
        [SerializeField]
        private Vector3 m_Offset;

        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            if(args.Length > 0)
            {
                m_GuideTips.text = (string)args[0];
            }

            if(args.Length > 1)
            {
                m_Offset = (Vector3)args[1];
            }

            // The offset is applied on every open, so an open with a single argument reuses the
            // last offset.
            m_Root.transform.localPosition = m_Offset;
        }
    }
}
