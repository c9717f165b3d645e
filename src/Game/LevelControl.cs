/*
 * Builds and serves the level as a singleton. InitMgr reads two remote-config numbers, loads and
 * instantiates the map container under m_levelRoot, and registers object pools for the VIP car and
 * the bus. Position and restaurant queries pass straight to the TotalMap, so InitMgr must run
 * before them. Cars and buses are taken from and returned to those pools one reference at a time,
 * and the remaining methods compute guest, profit and bus figures from the guest table, upgrade
 * info and player data.
 */
using System;
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class LevelControl : TMonoSingleton<LevelControl>
    {
        #region 成员属性

        #region SerializeField

        [SerializeField]
        private Transform m_levelRoot;
        [SerializeField]
        private Transform m_carRoot;
        [SerializeField]
        private Transform m_busRoot;
        #endregion
        /// <summary>
        /// Allocated in InitMgr before InitTotalFarmField, InitVipCar and InitBus, which all load
        /// through it.
        /// </summary>
        private ResLoader m_ResLoader;

        private TotalMap m_totalMap;
        
        /// <summary>
        /// Scratch totals for GetPerMinProf and GetBusInitMan; each call resets them before
        /// summing.
        /// </summary>
        private float cashierAll;
        private float eatSpeedAll;
        private int seatAll;
        private BigInteger foodPrice = 0;
        public float InitManSpeed
        {
            get { return m_InitManSpeed; }
        }

        public float InitFireBonusTimer
        {
            get { return m_InitFireBonusTimer; }
        }

        /// <summary>
        /// Remote-config entries with the second arguments "7" and "45"; they are read once in
        /// InitMgr and parsed as floats.
        /// </summary>
        private FirebaseDataWrap m_ManRemoteSpeed = new FirebaseDataWrap("ManSpeed", "7");
        private FirebaseDataWrap m_FireBonusTimer = new FirebaseDataWrap("FireBonusTimer", "45");

        private CarRoot m_CarRoot;
        
        private Bus m_Bus;
        
        public bool m_IsVipCarIns;

        private float m_InitManSpeed;
        private float m_InitFireBonusTimer;
        #endregion
        
        public void InitMgr()
        {
            // float.Parse throws on a non-numeric value, which stops InitMgr before the map and
            // the pools are set up.
            m_InitManSpeed = float.Parse(TSingleton<FirebaseRemoteConfigMgr>.S.GetValueString(m_ManRemoteSpeed));
            m_InitFireBonusTimer = float.Parse(TSingleton<FirebaseRemoteConfigMgr>.S.GetValueString(m_FireBonusTimer));
            m_ResLoader = ResLoader.Allocate("LevelControl");
            InitTotalFarmField();
            InitVipCar();
            InitBus();
        }

        private void InitTotalFarmField()
        {
            GameObject mapContainer = UnityEngine.Object.Instantiate(m_ResLoader.LoadSync("MapContainer") as GameObject);
            mapContainer.transform.SetParent(m_levelRoot);
            mapContainer.transform.localPosition = Vector3.zero;
            mapContainer.transform.localEulerAngles = Vector3.zero;
            mapContainer.transform.localScale = Vector3.one;
            mapContainer.SetActive(true);
            m_totalMap = mapContainer.GetComponent<TotalMap>();
            m_totalMap.InitTotalMap();
        }

        public void UnlockNewRestaurant()
        {
            // Passes the current m_UnLockMainLevel, so the map reflects whatever value the player
            // data already holds.
            m_totalMap.UnlockNewMap(DataClassHandler<PlayerInfo>.data.m_UnLockMainLevel);
        }

        /// <summary>
        /// Rebirth runs only while m_ReBornCount is below 3, and the analytics event uses the count
        /// minus one, read before PlayerInfo.Reborn changes it.
        /// </summary>
        public void UnLockNewCity()
        {
            if (DataClassHandler<PlayerInfo>.data.m_ReBornCount >= 3)
            {
                return;
            }
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Reborn","RebornCount"+(DataClassHandler<PlayerInfo>.data.m_ReBornCount-1).ToString());
            // Chefs are recycled before the player data and men are reborn, and InitTotalMap runs
            // last, after every restaurant has been reset.
            m_totalMap.RecycleAllRestaurantChef();
            DataClassHandler<PlayerInfo>.data.Reborn();
            TMonoSingleton<ManController>.S.Reborn();
            m_totalMap.ResetAllRestaurant();
            m_totalMap.InitTotalMap();
        }

        public EachRestaurant GetRestaurantByIndex(int index)
        {
            return m_totalMap.GetRestaurantByIndex(index);
        }

        public Vector3 GetRandomCashierEnterPosition()
        {
            return m_totalMap.GetRandomCashierEnterPosition();
        }

        public Vector3 GetRandomInitManPosition()
        {
            return m_totalMap.GetRandomInitManPosition();
        }

        public Vector3 GetRecycleCookerPositionByIndex(int restaurant,int index)
        {
            return m_totalMap.GetRecycleCookerPositionByIndex(restaurant,index);
        }

        public Vector3 GetRandomOutWayPosition()
        {
            return m_totalMap.GetRandomOutWayPosition();
        }

        public Vector3 GetRandomEnterRoadPosition()
        {
            return m_totalMap.GetRandomEnterRoadPosition();
        }

        public Vector3 GetOutStep1Position()
        {
            return m_totalMap.GetOutStep1Position();
        }

        public Transform GetCookerEndPosition(int index)
        {
            return m_totalMap.GetCookerEndPosition(index);
        }
        
        public void InitVipCar()
        {
            // Each pool is keyed by the same name that AllocateVipCar and AllocateBus later pass
            // to Allocate.
            GameObject carPrefab = m_ResLoader.LoadSync("Carparent") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("Carparent", carPrefab,2,1);
        }

        public void InitBus()
        {
            GameObject busPrefab = m_ResLoader.LoadSync("BusPrefab") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("BusPrefab", busPrefab,2,1);
        }

        /// <summary>
        /// Places the car at the origin of m_carRoot, keeps its CarRoot, and sets m_IsVipCarIns,
        /// which RecycleVipCar clears again.
        /// </summary>
        public void AllocateVipCar()
        {
            GameObject car =  TMonoSingleton<GameObjectPoolMgr>.S.Allocate("Carparent");
            car.transform.SetParent(m_carRoot);
            car.transform.localPosition = Vector3.zero;
            car.SetActive(true);
            m_CarRoot = car.GetComponent<CarRoot>();
            m_IsVipCarIns = true;
            m_CarRoot.Init();
        }

        /// <summary>
        /// With no car out, the null check makes this a no-op.
        /// </summary>
        public void RecycleVipCar()
        {
            if (m_CarRoot != null)
            {
                m_CarRoot.Recycle();
                m_IsVipCarIns = false;
                m_CarRoot = null;
            }
        }

        public void AllocateBus(int count)
        {
            GameObject bus =  TMonoSingleton<GameObjectPoolMgr>.S.Allocate("BusPrefab");
            bus.transform.SetParent(m_busRoot);
            bus.transform.localPosition = Vector3.zero;
            bus.transform.localEulerAngles = Vector3.zero;
            bus.SetActive(true);
            m_Bus = bus.GetComponent<Bus>();
            m_Bus.Init(count);
        }
        
        public void RecycleBus()
        {
            if (m_Bus != null)
            {
                m_Bus.Recycle();
                m_Bus = null;
            }
        }

        /// <summary>
        /// Levels are 1-based while guest table ids start at 0, so level 1 reads row 0.
        /// </summary>
        public string GetValue(int level)
        {
            return TDGuestTable.GetGuestById(level - 1).cost;
        }

        public float GetGuestSpeed(int level)
        {
            return TDGuestTable.GetGuestById(level - 1).num;
        }

        public float GetGuestCal(int level)
        {
            return TDGuestTable.GetGuestById(level - 1).numCalc;
        }

        /// <summary>
        /// The cashier throughput of the unlocked cashiers is summed, capped at the guest level's
        /// speed and truncated to int. It is then multiplied by the average food price of the
        /// unlocked restaurants, and a fixed amount is added for any reborn count other than 1.
        /// Example with reborn count 1: cashier throughputs of 1.5 and 2.0 sum to 3.5, a guest
        /// speed of 3 caps that at 3, and food prices of 100 and 200 over 2 restaurants give 3 *
        /// 300 / 2 = 450.
        /// </summary>
        public BigInteger GetPerMinProf()
        {
            cashierAll = 0;
            foodPrice = 0;
            for (int i = 0; i < TSingleton<CashierInfoHelper>.S.GetUnlockCashier(); i++)
            {
                cashierAll +=
                    (float)TSingleton<CashierInfoHelper>.S.GetInfoById(i).m_PeoplePerS;
            }

            cashierAll = Mathf.Min(cashierAll,GetGuestSpeed(DataClassHandler<PlayerInfo>.data.m_GuestLevel));

            for (int i = 0; i < DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel(); i++)
            {
                foodPrice +=
                    new BigInteger(TSingleton<UpgradeInfoHelper>.S.GetUpgradeInfoList()[i].m_FoodPrice);
            }

            if (DataClassHandler<PlayerInfo>.data.m_ReBornCount == 1)
            {
                // The cast binds to cashierAll alone, so its fraction is dropped before the
                // BigInteger multiply and divide.
                return (int)cashierAll * foodPrice / DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel();
            }
            else if (DataClassHandler<PlayerInfo>.data.m_ReBornCount == 2)
            {
                return (int)cashierAll * foodPrice / DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel() + 10804275142;
            }
            return (int)cashierAll * foodPrice / DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel() + 6752538558227620000;
        }

        /// <summary>
        /// Scales the total seat count by one minus the ratio of guest speed to total eating speed;
        /// for example, guest speed 2, eating speeds summing to 8 and 20 seats give (1 - 2 / 8) *
        /// 20 = 15.
        /// </summary>
        public int GetBusInitMan()
        {
            eatSpeedAll = 0;
            seatAll = 0;
            for (int i = 0; i < DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel(); i++)
            {
                eatSpeedAll +=
                    (float)TSingleton<UpgradeInfoHelper>.S.GetInfoById(i).m_EatingSpeed;
                seatAll += TSingleton<UpgradeInfoHelper>.S.GetInfoById(i).m_DiningTable;
            }

            // The ratio is applied to the seat total before the cast to int.
            return (int)((1 - GetGuestSpeed(DataClassHandler<PlayerInfo>.data.m_GuestLevel) / eatSpeedAll) * seatAll);
        }
    }
}
