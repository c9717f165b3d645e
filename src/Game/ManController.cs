/*
 * Spawns and recycles the walking customers and cooks. Init loads the Man0 to Man5 and
 * CookerWalker1 to CookerWalker5 prefabs into object pools and spawns one of each. It then starts
 * two repeating timers whose intervals come from the player's guest stats and the chef-arrival
 * table. Cooks take one of five slots tracked by m_IsHaveCook and m_CookerCount; SpawnCooker
 * claims a slot and RemoveCooker frees it. Reborn stops both timers and recycles every man and
 * cook under the roots. Spawning resumes only when RunSpawnMan and RunSpawnCooker are called
 * again.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;
using DG.Tweening;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class ManController : TMonoSingleton<ManController>
    {
        [SerializeField]
        private Transform m_ManRoot;

        [SerializeField]
        private Transform m_CookerRoot;

        [SerializeField]
        private Transform m_RecycleCookerRoot;

        [SerializeField]
        private Transform m_ManTargetRoot;

        [SerializeField]
        private List<Transform> m_ManSpawnTransformList;

        private ResLoader m_ResLoader;

        private string manName;
        private string cookerName;

        private int m_RunSpawnManTimer = -1;
        private int m_RunSpawnCookerTimer = -1;
        private int m_CookerCount;

        /// <summary>
        /// One flag per cook slot. The slot index also selects the cook's end position.
        /// </summary>
        private bool[] m_IsHaveCook = new bool[5];
        public void Init()
        {
            m_ResLoader = ResLoader.Allocate("ManControl", null);

            // The pools must exist before SpawnMan and SpawnCooker allocate from them by name.
            for (int i = 0; i < 6; i++)
            {
                GameObject Man = m_ResLoader.LoadSync("Man" + i) as GameObject;
                TMonoSingleton<GameObjectPoolMgr>.S.AddPool("Man" + i, Man, 50, 30);
            }

            for (int i = 1; i < 6; i++)
            {
                GameObject Cooker = m_ResLoader.LoadSync("CookerWalker" + i) as GameObject;
                TMonoSingleton<GameObjectPoolMgr>.S.AddPool("CookerWalker" + i, Cooker, 5, 2);
            }

            SpawnMan();
            SpawnCooker();
            RunSpawnMan();
            RunSpawnCooker();
        }

        /// <summary>
        /// Cancels any running spawn timer first, so only one is live. The interval is the guest
        /// calculation for the current guest level divided by the guest rate; for example, 10 and 2
        /// give 5.
        /// </summary>
        public void RunSpawnMan ()
        {
            if (m_RunSpawnManTimer != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_RunSpawnManTimer);
            }

            m_RunSpawnManTimer = TMonoSingleton<Timer>.S.Post2Scale((V) =>
            {
                SpawnMan();
            }, TMonoSingleton<LevelControl>.S.GetGuestCal(DataClassHandler<PlayerInfo>.data.m_GuestLevel) 
                / (float)DataClassHandler<PlayerInfo>.data.m_GuestRate, -1);
        }

        /// <summary>
        /// The interval is 60 divided by the chef count for the highest unlocked level; for
        /// example, 3 chefs give 20. A tick does nothing while five cooks are out.
        /// </summary>
        public void RunSpawnCooker()
        {
            if (m_RunSpawnCookerTimer != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_RunSpawnCookerTimer);
            }

            m_RunSpawnCookerTimer = TMonoSingleton<Timer>.S.Post2Scale((V) =>
            {
                if (m_CookerCount >= 5)
                {
                    return;
                }
                SpawnCooker();
            }, 60/TDChefComeTable.GetChefComeById(DataClassHandler<PlayerInfo>.data.GetUnlockMainLevel()).chefNum, -1);
        }

        /// <summary>
        /// The pool name is stored on the man so RecycleMan returns it to the pool it came from.
        /// Init does not touch that name, so calling SetPoolName after Init is fine.
        /// </summary>
        public void SpawnMan()
        {
            manName = "Man" + RandomHelper.Range(0, 6).ToString();
            var WalkingMan = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(manName);

            WalkingMan.transform.SetParent(m_ManRoot);
            WalkingMan.transform.position = TMonoSingleton<LevelControl>.S.GetRandomInitManPosition();
            WalkingMan.transform.localEulerAngles = Vector3.zero;

            WalkingMan.SetActive(true);
            WalkingMan.GetComponent<Man>().Init();
            WalkingMan.GetComponent<Man>().SetPoolName(manName);
        }

        /// <summary>
        /// A highest chef level of 0 is treated as 1. The level comes from RandomHelper.Range with
        /// the table's free-level bound. Every five levels share a prefab: level 7 gives (7-1)/5+1
        /// = 2, so CookerWalker2.
        /// </summary>
        public void SpawnCooker()
        {
            int maxCookLevel = DataClassHandler<PlayerInfo>.data.m_ChefInfo.GetHighestLevel();
            if (maxCookLevel == 0)
            {
                maxCookLevel = 1;
            }

            int levelRange = TDChefFreeTable.GetChefFreeById(maxCookLevel).chefLevelFree;
            int level = RandomHelper.Range(1, levelRange + 1);

            m_CookerCount++;
            int index = -1;

            // Takes the first free slot. When all five slots are taken, no cook is spawned.
            for (int i = 0; i < 5; i++)
            {
                if(m_IsHaveCook[i] == false)
                {
                    m_IsHaveCook[i] = true;
                    index = i;

                    cookerName = "CookerWalker" + ((level -1) /5+1);
                    var WalkingCooker = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(cookerName);

                    WalkingCooker.transform.SetParent(m_CookerRoot);
                    WalkingCooker.transform.position = TMonoSingleton<LevelControl>.S.GetRandomInitManPosition();
                    WalkingCooker.transform.localEulerAngles = Vector3.zero;

                    WalkingCooker.SetActive(true);
                    WalkingCooker.transform.GetComponent<CookerWalker>().SetCooker(index, level, TMonoSingleton<LevelControl>.S.GetCookerEndPosition(index));

                    return;
                }
            }
        }

        /// <summary>
        /// Reverses SpawnCooker's claim: frees the slot and lowers the count that caps the spawn
        /// timer.
        /// </summary>
        public void RemoveCooker(int index)
        {
            m_IsHaveCook[index] = false;
            m_CookerCount--;
        }

        /// <summary>
        /// A level of -1 means no cook. Otherwise a cook of that level is placed at the
        /// restaurant's recycle spot for this index, using the same five-levels-per-prefab mapping.
        /// </summary>
        public void SpawnCookerByLevel(int restaurantIndex, int index, int level)
        {
            if(level == -1)
            {
                return;
            }
            cookerName = "CookerWalker" + ((level - 1) / 5 + 1);

            var WalkingCooker = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(cookerName);

            WalkingCooker.transform.SetParent(m_RecycleCookerRoot);
            WalkingCooker.transform.position = TMonoSingleton<LevelControl>.S.GetRecycleCookerPositionByIndex(restaurantIndex, index);
            WalkingCooker.transform.localEulerAngles = Vector3.zero;

            WalkingCooker.SetActive(true);
            WalkingCooker.transform.GetComponent<CookerWalker>().SetCooker(level);
        }


        public Transform GetManTarget()
        {
            return m_ManTargetRoot;
        }

        public Transform GetManRoot()
        {
            return m_ManRoot;
        }

        /// <summary>
        /// Each pass reads child 0, so the loop depends on Reborn taking that child out of the
        /// root. childCount is read once, so the loop runs exactly that many times.
        /// </summary>
        public void RecycleCookerRoot()
        {
            var childCount = m_RecycleCookerRoot.transform.childCount;

            for (int i = 0; i < childCount; i++)
            {
                if (m_RecycleCookerRoot.GetChild(0).transform.GetComponent<CookerWalker>())
                {
                    m_RecycleCookerRoot.GetChild(0).transform.GetComponent<CookerWalker>().Reborn();
                }
            }
        }

        /// <summary>
        /// Spawning stops before recycling, so no new man or cook appears while the roots are being
        /// emptied.
        /// </summary>
        public void Reborn()
        {
            if (m_RunSpawnManTimer != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_RunSpawnManTimer);
            }
            if (m_RunSpawnCookerTimer != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_RunSpawnCookerTimer);
            }

            RecycleAllCooker();
            RecycleAllMen();
        }

        /// <summary>
        /// Same child-0 loop as RecycleCookerRoot, applied to the active cook root.
        /// </summary>
        private void RecycleAllCooker()
        {
            var childCount = m_CookerRoot.transform.childCount;

            for (int i = 0; i < childCount; i++)
            {
                if (m_CookerRoot.GetChild(0).transform.GetComponent<CookerWalker>())
                {
                    m_CookerRoot.GetChild(0).transform.GetComponent<CookerWalker>().Reborn();
                }
            }
        }

        /// <summary>
        /// Same child-0 loop, relying on RecycleMan moving each man out of the root.
        /// </summary>
        private void RecycleAllMen()
        {
            var childCount = m_ManRoot.transform.childCount;

            for (int i = 0; i < childCount; i++)
            {
                if (m_ManRoot.GetChild(0).transform.GetComponent<Man>())
                {
                    m_ManRoot.GetChild(0).transform.GetComponent<Man>().RecycleMan();
                }
            }
        }
    }
}
