/*
 * List item view that keeps an upgrade index and its UpgradeInfo, set through SetUpgradeHandler.
 * It listens for OnFoodStudyRefresh only while enabled, registering in OnEnable and unregistering
 * in OnDisable.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FoodItem : UListItemView
    {

        private UpgradeInfo m_Upgradeinfo;

        private int m_index;

        /// <summary>
        /// The index is used as the id for UpgradeInfoHelper.GetInfoById; the panel argument is not
        /// stored.
        /// </summary>
        public void SetUpgradeHandler(AbstractPanel panel,int index)
        {
            m_index = index;
            m_Upgradeinfo = TSingleton<UpgradeInfoHelper>.S.GetInfoById(index);
        }
        private void OnEnable()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnFoodStudyRefresh, UpdateMyUI);
        }

        /// <summary>
        /// Unregistering here keeps a disabled item out of the event list until it is enabled
        /// again.
        /// </summary>
        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnFoodStudyRefresh, UpdateMyUI);
        }

        private void UpdateMyUI(int key, params object[] param)
        {

        }

    }
}
