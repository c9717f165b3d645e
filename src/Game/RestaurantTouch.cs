/*
 * Opens the upgrade float panel for the linked restaurant, but only when that restaurant's upgrade
 * info marks it unlocked.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class RestaurantTouch : MonoBehaviour
    {
        [SerializeField]
        private EachRestaurant m_ResTaurant;

        public void OpenPanel()
        {
            if (TSingleton<UpgradeInfoHelper>.S.GetInfoById(m_ResTaurant.GetMyId()).m_IsUnLock)
            {
                TMonoSingleton<UIShowControl>.S.OpenUpgradeFloatPanel(m_ResTaurant.GetMyId());
            }
        }
    }
}
