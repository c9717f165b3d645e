/*
 * Runs a food lab panel on the animated panel base. Opening the panel subscribes
 * UpdateMyFoodStudyUI to the food study refresh event, and BeforDestroy removes it. The close
 * button starts the hide animation and plays a sound. The panel closes itself once that animation
 * completes. The ad button shows a rewarded ad only when one is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TinyTeam.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class FoodLabPanel : AbstractAnimPanel
    {
        [SerializeField]
        IUListView m_ListView;
        [SerializeField]
        GameObject m_ItemPrefeb;
        int m_Index;//菜类型
        UpgradeInfo m_upgradeInfo;

        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            // This subscription stays active until BeforDestroy removes it, not until the panel is
            // hidden.
            EventSystem.S.Register(EventID.OnFoodStudyRefresh, UpdateMyFoodStudyUI);

        }

        private void IsShowTruck(bool istruck)
        {
            
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
            EventSystem.S.UnRegister(EventID.OnFoodStudyRefresh, UpdateMyFoodStudyUI);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // OnCloseBtnClick only starts the animation, so the panel is closed here after it has
            // finished.
            CloseSelfPanel();
        }
        void OnCloseBtnClick()
        {
            HideSelfWithAnim();
            AudioMgr.S.PlaySoundShoot("Close");
        }

        void UpdateMyUI(int key, params object[] param)
        {

        }
        void UpdateMyFoodStudyUI(int key, params object[] param)
        {
        }
        void OnADLevelBtnClick()
        {
            // If no rewarded ad is ready, the player sees a floating message instead.
            if (ADShowControl.S.IsADRewardReady())
            {
                ADShowControl.S.ShowIncentiveAD(() =>
                {

                }, "LevelUp_", null, "Reward0");
            }
            else
            {
                FloatMessage.S.ShowMsg("AD is not ready");
            }
        }
    }


}
