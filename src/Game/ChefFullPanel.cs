/*
 * Two buttons both close the panel, and the chef-full button also opens the cook management panel.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ChefFullPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_CancelButton;

        [SerializeField]
        private Button m_ChefFullButton;

        protected override void OnUIInit()
        {
            m_CancelButton.onClick.AddListener(OnCancelButtonClick);
            m_ChefFullButton.onClick.AddListener(OnChefFullButtonClick);
        }

        private void OnCancelButtonClick()
        {
            CloseSelfPanel();
        }
        private void OnChefFullButtonClick()
        {
            CloseSelfPanel();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CookManagePanel);
        }
    }
}
