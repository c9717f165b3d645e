/*
 * Shows the reward for a level-up as a normal amount and a five-times amount that needs a rewarded
 * ad. OnPanelOpen stores the level, and UpdateMyUI computes the bonus text and may redraw the
 * random factor range. The collect handlers later pass that same range to AddLevel, so the factor
 * drawn when the panel opens is the one applied on collect. Every collect path ends in
 * HideSelfWithAnim, and the panel closes itself once the hide animation completes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

// 游戏内升级奖励界面

namespace SydaTia.Game
{
    public class LevelUpPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_CloseBtn;
        [SerializeField]
        private Button m_NormalCollectBtn;
        [SerializeField]
        private Button m_AdCollectBtn;

        [SerializeField]
        private Text m_NormalMoneyText;
        [SerializeField]
        private Text m_ADMoneyText;


        /// <summary>
        /// Factor shared between UpdateMyUI and the AddLevel calls. On the table branch it is not
        /// redrawn, so it keeps its current value, which is 1 on a fresh instance.
        /// </summary>
        private float range = 1;
        private int m_Level = 1;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_NormalCollectBtn.onClick.AddListener(OnCollectBtnClick);
            m_AdCollectBtn.onClick.AddListener(OnADLevelBtnClick);
            // The close button uses the collect handler, so closing the panel also grants the
            // normal reward.
            m_CloseBtn.onClick.AddListener(OnCollectBtnClick);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            if(args.Length > 0)
            {
                m_Level = (int)args[0];
            }

            UpdateMyUI();
        }

        /// <summary>
        /// When the level reached is below 20, the bonus is the level table's bonus for that level.
        /// From 20 on it is earn profit times a random factor. The factor is truncated to two
        /// decimals so the math stays in BigInteger: factor 1.5 and profit 1000 give 1000*150/100 = 1500.
        /// </summary>
        private void UpdateMyUI()
        {
            BigInteger bonus;
            // With m_Level 18 the test is 19 < 20 and the table is used. With m_Level 19 it is 20
            // < 20, so the random branch runs.
            if (m_Level + 1 < 20)
            {
                bonus = new BigInteger(TDLevelTable.GetData(m_Level).levelBonus);
            } else
            {
                range = RandomHelper.Range(1, 3);
                bonus = TSingleton<UpgradeInfoHelper>.S.GetEarnProfit() * (int)(range * 100) / 100;
            }

            m_NormalMoneyText.text = StringHelper.FormatBigMoney(bonus);
            // The ad amount shown is five times the bonus, matching the 5 * range passed to
            // AddLevel on the ad path.
            m_ADMoneyText.text = StringHelper.FormatBigMoney(bonus * 5);
        }


        protected override void BeforDestroy()
        {
            base.BeforDestroy();

            m_NormalCollectBtn.onClick.RemoveAllListeners();
            m_AdCollectBtn.onClick.RemoveAllListeners();
            m_CloseBtn.onClick.RemoveAllListeners();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            CloseSelfPanel();
        }

        private void OnCloseBtnClick()
        {
            HideSelfWithAnim();
            TMonoSingleton<AudioMgr>.S.PlaySoundShoot("Close");
        }

        private void OnCollectBtnClick()
        {
            DataClassHandler<PlayerInfo>.data.AddLevel(1, range);
            OnCloseBtnClick();
        }

        private void OnADLevelBtnClick()
        {
            if (TSingleton<ADShowControl>.S.IsADRewardReady())
            {
                TSingleton<ADShowControl>.S.ShowIncentiveAD(() =>
                {
                    // The level reward is granted only inside the ad callback, and the panel hides
                    // from there as well.
                    DataClassHandler<PlayerInfo>.data.AddLevel(1, 5 * range);
                    OnCloseBtnClick();
                }, "LevelBonusX5", null, "Reward0");
            } else
            {
                // If no ad is ready, the panel stays open so the player can still collect
                // normally.
                TSingleton<FloatMessage>.S.ShowMsg("AD is not ready");
            }
        }
    }
}
