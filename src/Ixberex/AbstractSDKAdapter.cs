/*
 * Base SDK adapter that keeps its adapter config and hands setup to an overridable step, which
 * succeeds by default.
 */
namespace Ixberex
{
    public class AbstractSDKAdapter : ISDKAdapter
    {
        protected SDKAdapterConfig m_AdapterConfig;

        public int GetPriorityScore()
        {
            if (m_AdapterConfig == null)
                return 0;

            return m_AdapterConfig.priority;
        }

        public bool InitWithConfig(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            // The config is stored first, so DoAdapterInit can read it and the priority score
            // holds even if setup fails.
            m_AdapterConfig = adapterConfig;
            return DoAdapterInit(config, adapterConfig);
        }

        protected virtual bool DoAdapterInit(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            return true;
        }
    }
}
