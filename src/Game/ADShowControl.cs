/*
 * Shows interstitial and rewarded ads through AdDisplayer once AdsMgr reports the named ad ready.
 * For rewarded ads, the caller's callbacks are queued on two events before the show. When the
 * result arrives, OnShowBounsCallBack fires one of them and then clears both.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class ADShowControl:TSingleton<ADShowControl>   {

        public delegate void m_CallBack();
        public event m_CallBack m_SucessCall = null;
        public event m_CallBack m_DefaultCall = null;

        /// <summary>
        /// Readiness is checked under InterName, but the ad is always shown with placement
        /// MainInter and no result callback, so nothing is notified if the show fails.
        /// </summary>
        public void ShowInterAD(string Label = "InterFace" ,string InterName ="Inter0")
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface(InterName).isAdReady)
            {
                AdDisplayer.Builder()
               .SetPlacementID("MainInter")
               .SetOnAdShowResultCallback(null)
               .Show(Label);
            }
        }

        public void ShowIncentiveAD(m_CallBack m_SucessADCallBack, string label = "Reward", m_CallBack m_DefaultDCallBack = null, string RewardName = "Reward0" )
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface(RewardName).isAdReady)
            {
                // Callbacks are added only when the ad is ready; if it is not, neither callback
                // ever runs.
                m_SucessCall += m_SucessADCallBack;
                m_DefaultCall += m_DefaultDCallBack;
                AdDisplayer.Builder()
                    .SetPlacementID("BounsReward")
                    .SetOnAdShowResultCallback(OnShowBounsCallBack)
                    .Show(label);
            }
        }
        private void OnShowBounsCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                if (m_SucessCall != null)
                {
                    m_SucessCall();
                    m_SucessCall = null;
                }

            }
            else
            {
                if (m_DefaultCall != null)
                {
                    m_DefaultCall();
                    m_DefaultCall = null;
                }
            }
            // Both events are emptied after every result, so callbacks from this show never fire
            // on a later one.
            m_SucessCall = null;
            m_DefaultCall = null;
        }

        public bool IsADRewardReady()
        {
            return TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady;
        }
        public bool IsADInterReady()
        {
            return TSingleton<AdsMgr>.S.GetAdInterface("Inter0").isAdReady;
        }
    }
}
