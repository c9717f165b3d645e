/*
 * Offers gold earned while the player was away. The seconds away arrive as args[0]; they are
 * capped, formatted for display and turned into a reward using LevelControl's per-minute profit.
 * Closing the panel grants the base reward, while a completed rewarded ad grants three times that
 * amount instead. Either path hides the panel with animation, and it closes itself once the hide
 * completes.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class OfflinePanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_ADGetButton;
        [SerializeField]
        private Button m_CloseButton;
        [SerializeField]
        private Text m_LeavTimeText;
        [SerializeField]
        private Text m_CurrentRewardText;
        [SerializeField]
        private Text m_ThreeRewardText;

        private long m_OfflineTime;
        private BigInteger m_currentReward = 0;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_ADGetButton.onClick.AddListener(OnADCollectBtnClick);
            m_CloseButton.onClick.AddListener(OnCloseBtnClick);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // args[0] must be present and hold a boxed long, or this cast throws.
            m_OfflineTime = (long)args[0];

            base.OnPanelOpen(args);

            InitText();
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            this.CloseSelfPanel();
        }

        private void InitText()
        {
            // The formatter reads this value as seconds, so the cap is 12 hours, and both the
            // shown time and the reward stop growing beyond it.
            if (m_OfflineTime >= 43200)
            {
                m_OfflineTime = 43200;
            }

            m_LeavTimeText.text = FormatMaxUnitDayOutTwo(m_OfflineTime);
            // The multiplication comes first and each division truncates. For example, 3600 s at
            // 100 per minute gives 3600*100 = 360000, then /60 = 6000, then /5 = 1200.
            m_currentReward = (m_OfflineTime * TMonoSingleton<LevelControl>.S.GetPerMinProf()) / 60 / 5;
            m_CurrentRewardText.text = "$" + StringHelper.FormatBigMoney(m_currentReward);
            m_ThreeRewardText.text = "$" + StringHelper.FormatBigMoney(m_currentReward * 3);
        }

        private void OnADCollectBtnClick()
        {
            // Readiness is checked on the "Reward0" interface before the builder shows the ad with
            // its own placement and tag.
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder()
                .SetPlacementID("BounsReward")
                .SetOnAdShowResultCallback(OnOfflinePanelShowCallBack)
                .Show("OfflineReward");
            } else
            {
                TSingleton<FloatMessage>.S.ShowMsg("AD is not available");
            }
            
        }

        private void OnCloseBtnClick()
        {
            HideSelfWithAnim();
            // Only the base reward is granted here; the ad path grants its reward separately.
            DataClassHandler<PlayerInfo>.data.AddGoldCount(m_currentReward, true, true);
            TMonoSingleton<AudioMgr>.S.PlaySoundShoot("Close");
        }

        private void OnOfflinePanelShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if(isShowSuccess && isRewardSuccess)
            {
                // The ad path hides the panel directly instead of calling OnCloseBtnClick, so the
                // base reward is not added on top of the triple.
                DataClassHandler<PlayerInfo>.data.AddGoldCount(m_currentReward * 3, true, true);
                HideSelfWithAnim();
            } else
            {
                // On a failed or skipped ad the panel stays open, and the player can still close
                // it for the base reward.
                TSingleton<FloatMessage>.S.ShowMsg("The advertisement didn't finish");
            }
        }

        // 分时秒显示（<1天||>1天）
        public static string FormatMaxUnitDayOutTwo(long timestamp)
        {
            // Only the two largest units are shown. For example, 90061 s becomes 1 day and 1 h,
            // 3725 s becomes "1 h 2 min ", and 125 s becomes "2 min 5 sec ".
            long day = timestamp / (24 * 3600);
            long hour = (timestamp % (24 * 3600)) / 3600;
            long min = (timestamp % 3600) / 60;
            long sec = timestamp % 60;

            string dayStr = TDLanguageTable.Get("Day");
            string hourStr = " h ";
            string minStr = " min ";
            string secStr = " sec ";
            if (day >= 1)
            {
                return string.Format("{0}{1}{2}{3}", day, dayStr, hour, hourStr);
            }
            else if (hour >= 1)
            {
                return string.Format("{0}{1}{2}{3}", hour, hourStr, min, minStr);
            }
            else
            {
                return string.Format("{0}{1}{2}{3}", min, minStr, sec, secStr);
            }
        }
    }
}
