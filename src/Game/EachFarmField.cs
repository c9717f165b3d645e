/*
 * Caches the upgrade info for one field, chosen by a serialized index, and derives its unlocked
 * weapon count. Init must run before GetUpgradeInfo returns anything other than null.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class EachFarmField : MonoBehaviour
    {
        [SerializeField] private int m_index;
        UpgradeInfo m_info;
        private int m_unlockWeaponCount;
        public virtual void Init()
        {
            AbstractInit();
        }

        protected void AbstractInit()
        {
            // m_index must be a valid position in the upgrade list, otherwise this lookup throws.
            m_info = TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList()[m_index];
            // For example, an entry with m_RebornTimes 2 gives 3 unlocked weapons.
            m_unlockWeaponCount = m_info.m_RebornTimes + 1;
            // Removed first, so repeated Init calls keep one handler; OnDestroy removes it.
            TSingleton<EventSystem>.S.UnRegister(EventID.OnUpgradeRefresh, UpdateLevel);
            TSingleton<EventSystem>.S.Register(EventID.OnUpgradeRefresh, UpdateLevel);

        }

        private void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnUpgradeRefresh, UpdateLevel);
        }

        private void UpdateLevel(int key, params object[] param)
        {
            // Only fills the cache if it is still empty; an existing cached entry is kept.
            if (m_info == null)
            {
                m_info = TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList()[m_index];
            }
        }


        public UpgradeInfo GetUpgradeInfo()
        {
            return m_info;
        }

    }

}
