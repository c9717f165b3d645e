/*
 * Offers to pay out a gold amount again in return for watching a rewarded ad. args[0] is the
 * BigInteger amount shown on the panel, and args[1] is appended to the ad tag "ReDouble_". The ad
 * button requests the ad and hides the panel at once, and the gold is added only from the ad's
 * completion callback. Both buttons end in OnCloseBtnClick, which also clears GuideShowControl's
 * m_IsGuide flag.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ReDoublePanel : AbstractAnimPanel
    {
        [SerializeField]
        private Text m_ADOfflineGlodText;
        [SerializeField]
        private Button m_CloseBtn;
        [SerializeField]
        private Button m_ADBtn;
        private long m_OfflineTime;
        private BigInteger m_GoldCount;
        private string m_DoubleName;


        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_CloseBtn.onClick.AddListener(OnCloseBtnClick);
            m_ADBtn.onClick.AddListener(OnADCollectBtnClick);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            if(args.Length > 0)
            {
                m_GoldCount = (BigInteger)args[0];
                m_ADOfflineGlodText.text = StringHelper.FormatBigMoney(m_GoldCount);
            }

            if(args.Length > 1)
            {
                m_DoubleName = (string)args[1];
            }
        }
        
        protected override void BeforDestroy()
        {
            base.BeforDestroy();

            m_CloseBtn.onClick.RemoveAllListeners();
            m_ADBtn.onClick.RemoveAllListeners();

        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void OnADCollectBtnClick()
        {
            if (TSingleton<ADShowControl>.S.IsADRewardReady())
            {
                TSingleton<ADShowControl>.S.ShowIncentiveAD(() =>
                {
                    // The lambda reads the m_GoldCount field when the ad completes, which can be
                    // after the panel has started hiding.
                    DataClassHandler<PlayerInfo>.data.AddGoldCount(m_GoldCount, true, false);
                }, "ReDouble_" + m_DoubleName, null, "Reward0");
                // The panel hides right after the ad is requested, without waiting for the ad's
                // result.
                OnCloseBtnClick();
            } else
            {
                TSingleton<FloatMessage>.S.ShowMsg("AD is not ready");
            }
        }

        private void OnCloseBtnClick()
        {
            HideSelfWithAnim();
            TMonoSingleton<AudioMgr>.S.PlaySoundShoot("Close");
            // Clearing this flag on every close ends guide mode whichever button was used.
            TSingleton<GuideShowControl>.S.m_IsGuide = false;
        }

    }
}
