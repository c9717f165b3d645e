/*
 * Holds the dishes in flight for one restaurant and drives their movement. The owner must call
 * OnMyUpdate each frame, because the class has no Update of its own. Other code adds and removes
 * PerDish entries, and ResetAllDishes returns every one to the object pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;
using Log = Ixberex.Log;
using DG.Tweening;

namespace SydaTia.Game
{
    public class DishesController : MonoBehaviour
    {
        [SerializeField] private DOTweenPath m_DoTweenPathStandard;
        [SerializeField] private EachRestaurant m_EachRestaurant;
        [SerializeField] private List<PerDish> m_PerDishs = new List<PerDish>();
        private int m_Index;
        private UpgradeInfo m_upgradeinfo;
        private GameObject m_Dish;

        /// <summary>
        /// Caches the upgrade info for this restaurant index; nothing else in the class reads it.
        /// </summary>
        public void InitDishes(int index)
        {
            m_Index = index;
            m_upgradeinfo = TSingleton<UpgradeInfoHelper>.S.GetInfoById(m_Index);
        }
        public void OnMyUpdate()
        {
            if (m_PerDishs == null)
            {
                return;
            }
            // The count is read on each pass, so changing the list during the loop alters which
            // dishes move this frame.
            for (int i = 0; i < (m_PerDishs.Count); i++)
            {
                m_PerDishs[i].OnMoveUpdate();
            }
        }
        public PerDish GetDishByID(int index)
        {
            // List indexing, so an index outside 0 to count-1 throws.
            return m_PerDishs[index];
        }
        public void ADDNewDish(PerDish perDish)
        {
            m_PerDishs.Add(perDish);
        }
        public int GetActiveDishCount()
        {
            return m_PerDishs.Count;
        }
        public void RemoveDish(PerDish perDish)
        {
            // Takes the first matching entry out of the list but does not recycle its object.
            m_PerDishs.Remove(perDish);
        }
        public List<PerDish> GetPerDishs()
        {
            // Returns the live list, so callers that change it change this controller's dishes.
            return m_PerDishs;
        }
        public void ChangeAllSpeed(float Speed)
        {
            for (int i = 0; i < m_PerDishs.Count; i++)
            {
                m_PerDishs[i].ChangeSpeed(Speed);
            }
        }
        public void ResetAllDishes()
        {
            for (int i = 0; i < m_PerDishs.Count; i++)
            {
                // Each dish is pooled first, then the list is emptied so no recycled object stays
                // referenced.
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(m_PerDishs[i].gameObject);
            }
            m_PerDishs.Clear();
        }
    }
}
