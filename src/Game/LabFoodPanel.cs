/*
 * Food lab panel with a back button and a button that clears ad cooldowns after a rewarded ad.
 * Opening it asks the scroll page to build, which appends newly unlocked entries. Back plays a
 * hide animation and a sound, and the panel closes itself only once the hide completes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class LabFoodPanel : AbstractAnimPanel
    {
        [SerializeField]
        Button button_Back;

        [SerializeField]
        Button button_ClearAdCD;

        FoodLabScrollPage foodLabScrollPage;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            button_Back.onClick.AddListener(OnCloseBtnClick);
            button_ClearAdCD.onClick.AddListener(OnClickClearCD);
            foodLabScrollPage = GetComponentInChildren<FoodLabScrollPage>();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            foodLabScrollPage.BuildPage();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        void OnCloseBtnClick()
        {
            HideSelfWithAnim();
            TMonoSingleton<AudioMgr>.S.PlaySoundShoot("Close");
        }

        void OnClickClearCD()
        {
            // Readiness is checked on the "Reward0" interface, and the ad is then shown with
            // placement "BounsReward" and tag "FoodLabAD".
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder()
                    .SetPlacementID("BounsReward")
                    .SetOnAdShowResultCallback(OnShowCallBack)
                    .Show("FoodLabAD");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("AD is not available");
            }
        }

        void OnShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Both showing and reward must succeed; any other result only shows a message and
            // sends no event.
            if (isShowSuccess && isRewardSuccess)
            {
                // 清除AD CD时间
                TSingleton<EventSystem>.S.Send(EventID.OnCleanAllAdCD);
            }

            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("The advertisement didn't finish");
            }
        }
    }
}
