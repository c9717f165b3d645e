/*
 * Shows the guest spawn upgrade: the current speed per minute, the speed at the next level, a
 * level label and a gold cost, with a gold button that buys one level and an ad button that grants
 * three. UpdateUI rebuilds every label and the gold button state from PlayerInfo and LevelControl
 * each time it runs. It runs on init, on open, after each upgrade, and whenever the
 * OnRefreshBandPanelSpawnManLevel event is sent. Level 600 is the cap. The back button closes the
 * panel, calls RunSpawnMan again and sends an event that refreshes the band level-up button.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class BandPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BackButton;

        [SerializeField]
        private Button m_FreeUpgradeThreeLevelButton;

        [SerializeField]
        private LongClickBtn m_GoldUpgradeButton;

        [SerializeField]
        private Image m_GoldUpgradeButtonBg;

        [SerializeField]
        private Image m_GoldUpgradeGoldIcon;

        [SerializeField]
        private Text m_PrefTex;

        [SerializeField]
        private Text m_AfterTex;

        [SerializeField]
        private Text m_CostTex;

        [SerializeField]
        private Text m_LevelText;

        protected override void OnUIInit()
        {
            // Labels are filled before any listener is attached, so the panel starts out showing
            // current values.
            UpdateUI(0);

            m_BackButton.onClick.AddListener(OnBackButtonClick);
            m_FreeUpgradeThreeLevelButton.onClick.AddListener(OnFreeUpgradeThreeLevelButtonClick);
            m_GoldUpgradeButton.onLonClick.AddListener(OnGoldUpgradeButtonClick);
            // UpdateUI has the event handler's shape (int key, params object[]), so other code can
            // refresh this panel by sending the event; both arguments are ignored.
            TSingleton<EventSystem>.S.Register(SydaTia.Game.EventID.OnRefreshBandPanelSpawnManLevel, UpdateUI);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // Refreshes on every open because gold and level may have changed while the panel was
            // closed.
            UpdateUI(0);
        }

        /// <summary>
        /// Only overwrites text, sprites and the enabled flag, so it can be called any number of
        /// times in any order with the upgrade handlers.
        /// </summary>
        protected void UpdateUI(int key, params object[] param)
        {
            m_PrefTex.text =TMonoSingleton<LevelControl>.S.GetGuestSpeed(DataClassHandler<PlayerInfo>.data.m_GuestLevel).ToString()+"/min";
            // At level 600 or above the label reads MAX, the cost shown is still the current
            // level's cost, and the second speed label uses the level below.
            if (DataClassHandler<PlayerInfo>.data.m_GuestLevel >= 600)
            {
                m_LevelText.text = "    MAX";
                m_CostTex.text=StringHelper.FormatBigMoney(new BigInteger(TMonoSingleton<LevelControl>.S.GetValue(DataClassHandler<PlayerInfo>.data.m_GuestLevel)));
                m_AfterTex.text = TMonoSingleton<LevelControl>.S.GetGuestSpeed(DataClassHandler<PlayerInfo>.data.m_GuestLevel-1).ToString() + "/min";
            }
            else {
                m_LevelText.text = "LEVEL " + DataClassHandler<PlayerInfo>.data.m_GuestLevel.ToString();
                m_CostTex.text = StringHelper.FormatBigMoney(new BigInteger(TMonoSingleton<LevelControl>.S.GetValue(DataClassHandler<PlayerInfo>.data.m_GuestLevel)));
                // Example: at level 10 the labels read "LEVEL 10", the cost GetValue(10) and the
                // speed GetGuestSpeed(11) per minute.
                m_AfterTex.text = TMonoSingleton<LevelControl>.S.GetGuestSpeed(DataClassHandler<PlayerInfo>.data.m_GuestLevel+1).ToString() + "/min"; }
            // The gold button is enabled only when gold covers the current level's cost and the
            // level is below 600; if either check fails, the component is disabled and both
            // sprites swap to gray.
            if (DataClassHandler<PlayerInfo>.data.GetGoldCount() >= new BigInteger(TMonoSingleton<LevelControl>.S.GetValue(DataClassHandler<PlayerInfo>.data.m_GuestLevel)))
            {
                if (DataClassHandler<PlayerInfo>.data.m_GuestLevel >= 600)
                {
                    m_GoldUpgradeButton.enabled = false;
                    m_GoldUpgradeButtonBg.sprite = FindSprite("BandPanelUpGradeGray");
                    m_GoldUpgradeGoldIcon.sprite = FindSprite("bandpanelGoldIconGray");
                }
                else
                {
                    m_GoldUpgradeButton.enabled = true;
                    m_GoldUpgradeButtonBg.sprite = FindSprite("BandPanelUpGradeBlue");
                    m_GoldUpgradeGoldIcon.sprite = FindSprite("bandpanelGoldIconGold");
                }
            }
            else {
                m_GoldUpgradeButton.enabled = false;
                m_GoldUpgradeButtonBg.sprite = FindSprite("BandPanelUpGradeGray"); 
                m_GoldUpgradeGoldIcon.sprite = FindSprite("bandpanelGoldIconGray");}
        }

        private void OnBackButtonClick()
        {
            CloseSelfPanel();
            TMonoSingleton<ManController>.S.RunSpawnMan();
            TSingleton<EventSystem>.S.Send(EventID.OnRefreshBandLevelUpButton);
        }

        private void OnFreeUpgradeThreeLevelButtonClick()
        {
            // Readiness is checked on the "Reward0" ad interface, then the "BounsReward" placement
            // is shown; if no ad is ready, a floating message is shown instead.
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder()
            .SetPlacementID("BounsReward").SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, rewardID) => OnFreeUpgradeThreeLevelShowCallBack(isShowSuccess, isRewardSuccess, rewardID))
            .Show("GuestUpX3");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("AD is not available");
            }
           
        }

        private void OnGoldUpgradeButtonClick()
        {
            // Cost and cap are checked again at click time because gold may have changed since
            // UpdateUI last ran.
            if (new BigInteger(TMonoSingleton<LevelControl>.S.GetValue(DataClassHandler<PlayerInfo>.data.m_GuestLevel)) > DataClassHandler<PlayerInfo>.data.GetGoldCount())
            {
                return;
            }
            if (DataClassHandler<PlayerInfo>.data.m_GuestLevel >= 600)
            {
                return;
            }
            // Cost is read before the level rises, so upgrading from level 10 costs GetValue(10)
            // and leaves the level at 11.
            DataClassHandler<PlayerInfo>.data.AddGoldCount(-new BigInteger(TMonoSingleton<LevelControl>.S.GetValue(DataClassHandler<PlayerInfo>.data.m_GuestLevel)), false, false);
            DataClassHandler<PlayerInfo>.data.AddGuestLevel(1);
            UpdateUI(0);
        }

        private void OnFreeUpgradeThreeLevelShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Levels are granted only when the ad was both shown and rewarded; a partial view only
            // shows a message.
            if (isShowSuccess && isRewardSuccess)
            {
                DataClassHandler<PlayerInfo>.data.AddGuestLevel(3);
                TMonoSingleton<ManController>.S.RunSpawnMan();
                UpdateUI(0);
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("The advertisement didn't finish");
            }
        }

        /// <summary>
        /// Uses the same success check as the three-level callback, but only calls RunSpawnMan and
        /// changes no level.
        /// </summary>
        private void OnDoubleManShowCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                TMonoSingleton<ManController>.S.RunSpawnMan();
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("The advertisement didn't finish");
            }
        }
    }
}
