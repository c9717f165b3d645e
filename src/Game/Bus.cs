using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The bonus bus on the "BusPrefab" pool. It lets its passengers off one by one as diners,
    /// then leaves and restarts the bonus cycle.
    /// </summary>
    public class Bus : MonoBehaviour
    {
        // Seconds of scaled time between two passengers getting off.
        private const float GetOffInterval = 0.5f;

        private int m_PassengerCount;

        private int m_GetOffTimerId = -1;

        /// <summary>
        /// count is the number of passengers. Each tick lets one off; the tick after the last one
        /// the bus leaves.
        /// </summary>
        public void Init(int count)
        {
            m_PassengerCount = count;
            m_GetOffTimerId = TMonoSingleton<Timer>.S.Post2Scale((x) =>
            {
                if (m_PassengerCount > 0)
                {
                    m_PassengerCount--;
                    TMonoSingleton<ManController>.S.SpawnMan();
                    return;
                }
                TMonoSingleton<Timer>.S.Cancel(m_GetOffTimerId);
                m_GetOffTimerId = -1;
                TMonoSingleton<LevelControl>.S.RecycleBus();
                // The bonus button click stopped the bonus cycle, so the leaving bus starts it again.
                TSingleton<EventSystem>.S.Send(EventID.OnRunBonus);
            }, GetOffInterval, -1);
        }

        public void Recycle()
        {
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle("BusPrefab", gameObject);
        }
    }
}
