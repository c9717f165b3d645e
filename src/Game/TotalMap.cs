/*
 * Scene component holding the restaurants and the waypoint transforms that NPCs and cooks walk
 * between. InitTotalMap hides every restaurant's extras, then shows, initialises and registers
 * with RestaurantMgr as many restaurants as PlayerInfo's unlocked level. After that it starts the
 * cashier controller, the rate timer and ManController. UnlockNewMap adds one more restaurant the
 * same way. RecycleAllRestaurantChef respawns cooks from the saved chef slots. The getters return
 * fixed or randomly picked waypoints.
 */
using DG.Tweening;
using Ixberex;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class TotalMap : MonoBehaviour
    {
        // 餐厅列表
        [SerializeField] private List<EachRestaurant> m_EachRestaurantList;

        // 收银台预设NPC生成点
        [SerializeField] private List<Transform> m_CashierEnterTransformList;

        // 初始状态下Man生成点
        [SerializeField] private List<Transform> m_InitManTransformList;

        // 提款路线
        [SerializeField] private List<Transform> m_OutWayTransformList;

        // 进入路线
        [SerializeField] private List<Transform> m_EnterRoadList;
        [SerializeField] private Transform m_OutStep1Position;

        // 厨师行走最后的点
        [SerializeField] private List<Transform> m_CookerEndList;

        [SerializeField] private CashierController m_CashierController;

        [SerializeField] private List<Transform> m_CookerRecycleTransformList;

        #region API
        /// <summary>
        /// 根据存档里面的解锁等级生成对应个数的餐厅
        /// </summary>
        public void InitTotalMap()
        {
            // Hides every restaurant first, so those beyond the unlocked level stay hidden.
            for (int i = 0; i < m_EachRestaurantList.Count; i++)
            {
                m_EachRestaurantList[i].HideExtraObjects();
            }
            // Restaurants 0 to level − 1 are shown. With level 2, that is entries 0 and 1, so the
            // list must hold at least that many.
            for (int i = 0; i < DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel(); i++)
            {
                m_EachRestaurantList[i].ShowNormalState();
                m_EachRestaurantList[i].InitRestaurant(i);
                TMonoSingleton<RestaurantMgr>.S.ADDRestaurantList(m_EachRestaurantList[i]);
            }
            m_CashierController.Init();
            DataClassHandler<PlayerInfo>.data.CheckRateTime();
            TMonoSingleton<ManController>.S.Init();
        }

        /// <summary>
        /// 刷新所有餐厅内的内容
        /// </summary>
        public void ResetAllRestaurant()
        {
            for (int i = 0; i < m_EachRestaurantList.Count; i++)
            {
                m_EachRestaurantList[i].ResetRestaurant();
            }
        }

        /// <summary>
        /// 解锁新的地图
        /// </summary>
        /// <param name="index"></param>
        public void UnlockNewMap(int index)
        {
            // 从playerinfo中获取已解锁等级
            int index_true = DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel() - 1;
            // Shows entry GetUnlockMainLevel() − 1 (level 3 gives entry 2), so PlayerInfo's level
            // must already be raised when this runs.
            m_EachRestaurantList[index_true].ShowNormalState();
            m_EachRestaurantList[index_true].InitRestaurant(index_true);
            TMonoSingleton<RestaurantMgr>.S.ADDRestaurantList(m_EachRestaurantList[index_true]);
        }

        /// <summary>
        /// 解锁新的城市
        /// </summary>
        public void UnLockNewCity()
        {

        }

        /// <summary>
        /// 回收所有厨师并按照当前等级重新初始化
        /// </summary>
        public void RecycleAllRestaurantChef()
        {
            // Existing cooks are cleared first. Then each unlocked restaurant, numbered from 1,
            // gets two cooks spawned from its Chef1 and Chef2 values. Those values are set to -1
            // only after being read.
            TMonoSingleton<ManController>.S.RecycleCookerRoot();
            for (int i = 0; i < DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel(); i++)
            {
                TMonoSingleton<ManController>.S.SpawnCookerByLevel(i + 1, 1, TSingleton<UpgradeInfoHelper>.S.GetInfoById(i).Chef1);
                TMonoSingleton<ManController>.S.SpawnCookerByLevel(i + 1, 2, TSingleton<UpgradeInfoHelper>.S.GetInfoById(i).Chef2);
                TSingleton<UpgradeInfoHelper>.S.GetInfoById(i).Chef1 = -1;
                TSingleton<UpgradeInfoHelper>.S.GetInfoById(i).Chef2 = -1;
            }
            // Sent once, after every restaurant has been processed.
            TSingleton<EventSystem>.S.Send(EventID.OnChefRefresh);
        }

        #endregion

        #region Getter&Setter

        public EachRestaurant GetRestaurantByIndex(int index)
        {
            return m_EachRestaurantList[index];
        }

        public Vector3 GetRandomCashierEnterPosition()
        {
            return m_CashierEnterTransformList[RandomHelper.Range(0, m_CashierEnterTransformList.Count)].position;
        }

        public Vector3 GetRandomInitManPosition()
        {
            return m_InitManTransformList[RandomHelper.Range(0, m_InitManTransformList.Count)].position;
        }

        // 传入餐厅编号和厨师编号得到厨师应该回到的坐标
        public Vector3 GetRecycleCookerPositionByIndex(int restaurant, int index)
        {
            // Two slots per restaurant, both numbered from 1. Restaurant 2, chef 1 gives (2−1)×2 +
            // 1 − 1 = 2, the third entry.
            return m_CookerRecycleTransformList[(restaurant - 1) * 2 + index - 1].position;
        }

        public Vector3 GetRandomOutWayPosition()
        {
            return m_OutWayTransformList[RandomHelper.Range(0, m_OutWayTransformList.Count)].position;
        }

        public Vector3 GetRandomEnterRoadPosition()
        {
            return m_EnterRoadList[RandomHelper.Range(0, m_EnterRoadList.Count)].position;
        }

        public Vector3 GetOutStep1Position()
        {
            return m_OutStep1Position.position;
        }

        public Transform GetCookerEndPosition(int index)
        {
            return m_CookerEndList[index];
        }
        #endregion
    }

}
