/*
 * Serializable ad settings whose on switch defaults to true and whose two cooldowns both default
 * to 30.
 */
using System;

namespace Ixberex
{
    [Serializable]
    public class AdsConfig
    {
        public MoPubAdsConfig moPubAdsConfig;
        public bool isEnable = true;
        public float interstitialAdCoolingTime = 30f;
        public float rewardedVideoAdCoolingTime = 30f;
    }
}
