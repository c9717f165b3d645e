/*
 * Offers extra bus customers in exchange for a rewarded ad. OnPanelOpen computes the bonus count,
 * capped at 50, and shows it. A completed ad passes that count to LevelControl.AllocateBus and
 * closes the panel. Cancelling sends OnRunBonus instead and closes.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BusBonusPanel : AbstractAnimPanel
    {

        [SerializeField]
        private Button m_ADCollectButton;

        [SerializeField]
        private Button m_CancelButton;

        [SerializeField]
        private Text m_BusBonusText;

        private int m_BusBonusCount;

        protected override void OnUIInit()
        {
            m_ADCollectButton.onClick.AddListener(OnAdCollectButtonClick);
            m_CancelButton.onClick.AddListener(OnCancelButtonClick);
            m_BusBonusCount = 0;
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // Caps the bonus at 50. For example, a bus initial count of 73 gives 50 and 20 gives
            // 20. The count is recomputed on every open, so it follows the current level.
            if (TMonoSingleton<LevelControl>.S.GetBusInitMan() >= 50)
            {
                m_BusBonusCount = 50;
            }
            else
            {
                m_BusBonusCount = TMonoSingleton<LevelControl>.S.GetBusInitMan();
            }

            m_BusBonusText.text = "+ " + m_BusBonusCount + " EXTRA CUSTOMERS";

        }

        private void OnAdCollectButtonClick()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder().SetPlacementID("BounsReward").SetOnAdShowResultCallback(OnBusBonusShowCallBack).Show("BusBonus");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("AD is not available"); 
            }
        }

        /// <summary>
        /// On success the bus is allocated with the count computed at open time. On failure the
        /// panel stays open, so the player can try again or cancel.
        /// </summary>
        private void OnBusBonusShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            //如果广告显示成功并且达到了一定观看条件)
            if (isShowSuccess && isRewardSuccess)
            {
                TMonoSingleton<LevelControl>.S.AllocateBus(m_BusBonusCount);
                CloseSelfPanel();
            }

            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("The advertisement didn't finish");
            }

        }

        private void OnCancelButtonClick()
        {
            // OnRunBonus is sent only on this cancel path; the successful ad path closes without
            // sending it.
            TSingleton<EventSystem>.S.Send(EventID.OnRunBonus);
            CloseSelfPanel();
        }

    }
}
