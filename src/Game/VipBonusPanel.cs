/*
 * Offers a bonus worth fifteen minutes of profit, paid only after a rewarded ad both shows and
 * rewards. The ad path and both cancel buttons send OnRunBonus and recycle the VIP car before
 * closing. A failed ad leaves the panel open with a message.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class VipBonusPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_ADCollectButton;

        [SerializeField]
        private Button m_CancelButton;

        [SerializeField]
        private Text m_RewardCountText;

        [SerializeField]
        private Button m_CancelButton2;

        private BigInteger m_RewardCount = 0;

        protected override void OnUIInit()
        {
            m_ADCollectButton.onClick.AddListener(OnAdCollectButtonClick);
            m_CancelButton.onClick.AddListener(OnCancelButtonClick);
            m_CancelButton2.onClick.AddListener(OnCancelButtonClick);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // The amount is fixed when the panel opens and paid later from this field; a profit of
            // 200 per minute gives 3000.
            m_RewardCount = TMonoSingleton<LevelControl>.S.GetPerMinProf() * 15;
            m_RewardCountText.text = "+ " + StringHelper.FormatBigMoney(m_RewardCount);
        }

        private void OnAdCollectButtonClick()
        {
            var adInterface = TSingleton<AdsMgr>.S.GetAdInterface("Reward0");
            // Readiness is checked on the reward interface, while the ad itself is shown through
            // AdDisplayer.
            if (adInterface.isAdReady)
            {
                AdDisplayer.Builder().SetPlacementID("BounsReward").SetOnAdShowResultCallback(new AdDisplayer.AdDisplayerBuilder.AdShowResultDelegate(OnVipBonusShowCallBack)).Show("VipBonus");
                return;
            }
            TSingleton<FloatMessage>.S.ShowMsg("AD is not available");
        }

        private void OnVipBonusShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Gold is added only when the ad both showed and granted its reward.
            if (isShowSuccess && isRewardSuccess)
            {
                TSingleton<EventSystem>.S.Send(EventID.OnRunBonus);
                TMonoSingleton<LevelControl>.S.RecycleVipCar();
                DataClassHandler<PlayerInfo>.data.AddGoldCount(m_RewardCount, true, true);
                CloseSelfPanel();
                return;
            }
            TSingleton<FloatMessage>.S.ShowMsg("The advertisement didn't finish");
        }

        private void OnCancelButtonClick()
        {
            TSingleton<EventSystem>.S.Send(EventID.OnRunBonus);
            TMonoSingleton<LevelControl>.S.RecycleVipCar();
            CloseSelfPanel();
        }
    }
}
