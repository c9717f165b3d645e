/*
 * Manages the dining tables of one restaurant. m_Places holds every table and m_Per_place holds
 * the unlocked ones. Unlocked table ids are saved in the restaurant's upgrade info, so InitPlace
 * can rebuild the layout and upgrades can add to it through RandomUnlockPlace. Customers find
 * seats through IsHaveEmptyPlace and GetRandomEmptyPlace. Both are limited by free tables and by
 * m_CustomerNum, which AddCustomerNum keeps between 0 and the unlocked count.
 */
using Ixberex;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SydaTia.Game
{
    public class PlaceController : MonoBehaviour
    {
        [SerializeField]
        private List<Place> m_Per_place;

        [SerializeField]
        private Place[] m_Places;

        private int m_index;

        private UpgradeInfo m_upgradeinfo;

        [SerializeField] private EachRestaurant m_Restaurant;

        /// <summary>
        /// Customers counted against the unlocked tables. Once it reaches the table count, no seat
        /// is offered.
        /// </summary>
        public int m_CustomerNum = 0;
        /// <summary>
        /// Hides every table, then shows only the ids saved in the upgrade info for this restaurant
        /// index.
        /// </summary>
        public void InitPlace(int index)
        {
            for (int m = 0; m < m_Places.Length; m++)
            {
                m_Places[m].gameObject.SetActive(false);
            }
            m_Per_place = new List<Place>();
            m_index = index;
            m_upgradeinfo = TSingleton<UpgradeInfoHelper>.S.GetInfoById(m_index);
            ShowUnlockTable();
        }

        private void OnEnable()
        {
            // 监听升级事件
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnRestaurantUpgrade, OnRestaurantUpgrade);
        }

        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnRestaurantUpgrade, OnRestaurantUpgrade);
        }

        /// <summary>
        /// Marks the table at this index occupied through Place.PersonIn; SetPlaceUnUsing frees it.
        /// </summary>
        public void SetPlaceUsing(int index)
        {
            m_Places[index].PersonIn(new Man());
        }

        public void SetPlaceUnUsing(int index)
        {
            m_Places[index].PersonLeave();
        }

        public Place[] GetPlaceList()
        {
            return m_Places;
        }

        public List<Place> GetActivePlace()
        {
            return m_Per_place;
        }

        /// <summary>
        /// Returns early when every table is unlocked. Otherwise it redraws until it hits a hidden
        /// table, saves that id in the upgrade info and shows the table. The loop relies on a
        /// hidden table existing whenever fewer tables are listed than exist.
        /// </summary>
        public void RandomUnlockPlace()
        {
            int m = 0;

            if (m_Per_place.Count >= m_Places.Length)
            {
                return;
            }
            do
            {
                m = RandomHelper.Range(0, m_Places.Length);
            } while (m_Places[m].IsShow);

            m_Per_place.Add(m_Places[m]);
            m_upgradeinfo.ADDTableList(m);
            m_Places[m].IsShow = true;
            m_Places[m].gameObject.SetActive(true);
            m_Places[m].InitMySelf(m, m_Restaurant);
        }

        public void ShowUnlockTable()
        {
            if (m_upgradeinfo == null)
            {
                return;
            }
            // Each saved id indexes m_Places and is also passed to the place as its own id.
            for (int m = 0; m < m_upgradeinfo.m_TableIDlist.Count; m++)
            {
                m_Places[m_upgradeinfo.m_TableIDlist[m]].IsShow = true;
                m_Places[m_upgradeinfo.m_TableIDlist[m]].gameObject.SetActive(true);
                m_Per_place.Add(m_Places[m_upgradeinfo.m_TableIDlist[m]]);

                m_Places[m_upgradeinfo.m_TableIDlist[m]].InitMySelf(m_upgradeinfo.m_TableIDlist[m], m_Restaurant);
            }
        }

        /// <summary>
        /// Returns null when the customer count has reached the unlocked count or no unlocked table
        /// is free. Otherwise it picks a free table at random and calls PersonOnTheWay on it before
        /// returning it.
        /// </summary>
        public Place GetRandomEmptyPlace()
        {
            int index = -1;

            if (m_CustomerNum >= m_Per_place.Count)
            {
                return null;
            }

            List<Place> enpty = new List<Place>();
            for (int i = 0; i < m_Per_place.Count; i++)
            {
                if (m_Per_place[i].m_isHavePerson == false)
                {
                    enpty.Add(m_Per_place[i]);
                }
            }

            if (enpty.Count == 0)
            {
                return null;
            }

            index = RandomHelper.Range(0, enpty.Count);

            enpty[index].PersonOnTheWay();
            return enpty[index];
        }

        /// <summary>
        /// Makes the same checks as GetRandomEmptyPlace without choosing or marking a table.
        /// </summary>
        public bool IsHaveEmptyPlace()
        {
            if (m_CustomerNum >= m_Per_place.Count)
            {
                return false;
            }

            for (int i = 0; i < m_Per_place.Count; i++)
            {
                if (m_Per_place[i].m_isHavePerson == false)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Clamps the count between 0 and the unlocked count. With 4 tables, 3 plus 2 gives 4, and
        /// 1 minus 3 gives 0.
        /// </summary>
        public void AddCustomerNum(int count)
        {
            m_CustomerNum += count;

            if(m_CustomerNum >= m_Per_place.Count)
            {
                m_CustomerNum = m_Per_place.Count;
            }
            if(m_CustomerNum <= 0)
            {
                m_CustomerNum = 0;
            }
        }

        /// <summary>
        /// m_DiningTable is the table count the upgrade allows. For example, 5 against 3 saved ids
        /// unlocks 2 more.
        /// </summary>
        private void OnRestaurantUpgrade(int key, params object[] param)
        {
            if (m_upgradeinfo.m_DiningTable > m_upgradeinfo.m_TableIDlist.Count)
            {
                int unlockCount = m_upgradeinfo.m_DiningTable - m_upgradeinfo.m_TableIDlist.Count;

                for (int i = 0; i < unlockCount; i++)
                {
                    RandomUnlockPlace();
                }
            }
        }

        /// <summary>
        /// Forwards the per-frame update to unlocked tables only.
        /// </summary>
        public void OnMyUpdate()
        {
            for (int m = 0; m < m_Per_place.Count; m++)
            {
                m_Per_place[m].OnPlaceUpdate();
            }
        }
        /// <summary>
        /// Frees every unlocked table, then hides and unmarks all of them. The saved table ids are
        /// kept, so InitPlace can restore the same layout.
        /// </summary>
        public void ResetPlace()
        {
            for (int m = 0; m < m_Per_place.Count; m++)
            {
                m_Per_place[m].PersonLeave();

            }
            for (int m = 0; m < m_Places.Length; m++)
            {
                m_Places[m].IsShow = false;
                m_Places[m].gameObject.SetActive(false);
            }
            // Emptying the list and the count lets InitPlace or ShowUnlockTable refill them from
            // the saved ids.
            m_Per_place.Clear();
            m_CustomerNum = 0;
        }
    }
}
