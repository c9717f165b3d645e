// Stand-ins for the ad, analytics, remote-config, billing, rating, sign-in, security, config and SDK services: nothing online; ads are watched at once.
using System;

namespace Ixberex
{
    public class AppConfig : TSingleton<AppConfig>
    {
        public bool isGuideActive = true;
        public bool dumpToFile = false;

        public void InitAppConfig() { }
    }

    // Every ad interface is ready.
    public class AdInterface
    {
        public bool isAdReady { get { return true; } }
    }

    public class AdsMgr : TSingleton<AdsMgr>
    {
        private readonly AdInterface m_Interface = new AdInterface();

        public void InitAllAdData() { }

        public AdInterface GetAdInterface(string name)
        {
            return m_Interface;
        }
    }

    public class AdDisplayer
    {
        public static AdDisplayerBuilder Builder()
        {
            return new AdDisplayerBuilder();
        }

        // Show logs the ad and reports it shown and rewarded at once, as when the player watches it.
        public class AdDisplayerBuilder
        {
            public delegate void AdShowResultDelegate(bool isShowSuccess, bool isRewardSuccess, string rewardID);

            private string m_PlacementID;
            private AdShowResultDelegate m_Callback;

            public AdDisplayerBuilder SetPlacementID(string id)
            {
                m_PlacementID = id;
                return this;
            }

            public AdDisplayerBuilder SetOnAdShowResultCallback(AdShowResultDelegate callback)
            {
                m_Callback = callback;
                return this;
            }

            public void Show(string tag)
            {
                Log.i("Ad watched: " + m_PlacementID + " " + tag);
                if (m_Callback != null)
                {
                    m_Callback(true, true, tag);
                }
            }
        }
    }

    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string eventId, string label = null)
        {
            Log.i("Analytics: " + eventId + (label == null ? "" : " " + label));
        }
    }

    public class FirebaseDataWrap
    {
        public readonly string defaultValue;

        public FirebaseDataWrap(string key, string defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        public FirebaseDataWrap(string key, bool defaultValue) : this(key, defaultValue.ToString()) { }
    }

    // No remote values: each key answers its default.
    public class FirebaseRemoteConfigMgr : TSingleton<FirebaseRemoteConfigMgr>
    {
        public string GetValueString(FirebaseDataWrap data)
        {
            return data.defaultValue;
        }

        public bool GetValueBool(FirebaseDataWrap data)
        {
            return bool.Parse(data.defaultValue);
        }
    }

    // Billing is not here: nothing is ever bought.
    public class PurchaseModule : TSingleton<PurchaseModule>
    {
        public void Init() { }
    }

    public class RateMgr : TMonoSingleton<RateMgr>
    {
        public void RequestReview()
        {
            Log.i("Review requested");
        }
    }

    public class SignSystem : TSingleton<SignSystem>
    {
        public void InitSignSystem() { }
    }

    // The device's security check is not here: nothing is checked.
    public class SecurityMgr : TSingleton<SecurityMgr>
    {
        public void DoSecurityChecker() { }
    }

    public class SDKConfig { }

    public class SDKAdapterConfig
    {
        public int priority;
    }

    public interface ISDKAdapter
    {
        int GetPriorityScore();

        bool InitWithConfig(SDKConfig config, SDKAdapterConfig adapterConfig);
    }

    [Serializable]
    public class MoPubAdsConfig { }
}
