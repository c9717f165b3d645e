// Replacement for the Ixberex framework: resources (the engine's placeholders through Resources.Load) and the object pools.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    public interface IRes
    {
        UnityEngine.Object asset { get; }
    }

    public class ResMgr : TMonoSingleton<ResMgr>
    {
        private class Res : IRes
        {
            public UnityEngine.Object asset { get; set; }
        }

        private readonly Dictionary<string, Res> m_Res = new Dictionary<string, Res>();

        // Assets come from Resources by name; nothing to prepare.
        public void InitResMgr() { }

        // null while the asset is not loaded.
        public IRes GetRes(string name)
        {
            Res res;
            m_Res.TryGetValue(name, out res);
            return res;
        }

        internal IRes Load(string name)
        {
            Res res;
            if (!m_Res.TryGetValue(name, out res))
            {
                res = new Res { asset = Resources.Load(name) };
                m_Res.Add(name, res);
            }
            return res;
        }
    }

    // Queues asset names and loads them into ResMgr; Recycle2Cache gives the loader back for reuse.
    public class ResLoader
    {
        private static readonly Stack<ResLoader> s_Cache = new Stack<ResLoader>();
        private readonly List<KeyValuePair<string, Action<bool, IRes>>> m_Wait = new List<KeyValuePair<string, Action<bool, IRes>>>();

        // The second argument is only ever null.
        public static ResLoader Allocate(string name, object arg = null)
        {
            return s_Cache.Count > 0 ? s_Cache.Pop() : new ResLoader();
        }

        public void Add2Load(string assetName, Action<bool, IRes> listener = null)
        {
            m_Wait.Add(new KeyValuePair<string, Action<bool, IRes>>(assetName, listener));
        }

        public void LoadSync()
        {
            foreach (KeyValuePair<string, Action<bool, IRes>> item in m_Wait)
            {
                IRes res = TMonoSingleton<ResMgr>.S.Load(item.Key);
                if (item.Value != null)
                {
                    item.Value(true, res);
                }
            }
            m_Wait.Clear();
        }

        public UnityEngine.Object LoadSync(string assetName)
        {
            return TMonoSingleton<ResMgr>.S.Load(assetName).asset;
        }

        public void Recycle2Cache()
        {
            m_Wait.Clear();
            s_Cache.Push(this);
        }
    }

    public class ResHolder : TSingleton<ResHolder>
    {
        public ResLoader loader = ResLoader.Allocate("ResHolder");
    }

    // Pools by name. A recycled object is deactivated and moved under the pool manager; Allocate
    // returns an active object, made from the prefab when the pool is empty.
    public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
    {
        private class Pool
        {
            public GameObject prefab;
            public int maxCount;
            public readonly List<GameObject> free = new List<GameObject>();
        }

        private readonly Dictionary<string, Pool> m_Pools = new Dictionary<string, Pool>();
        private readonly Dictionary<GameObject, string> m_Owner = new Dictionary<GameObject, string>();

        public void AddPool(string poolName, GameObject prefab, int maxCount, int initCount)
        {
            m_Pools[poolName] = new Pool { prefab = prefab, maxCount = maxCount };
            for (int i = 0; i < initCount; i++)
            {
                Recycle(poolName, Create(poolName));
            }
        }

        public GameObject Allocate(string poolName)
        {
            Pool pool;
            if (!m_Pools.TryGetValue(poolName, out pool))
            {
                Log.e("GameObjectPoolMgr: no pool " + poolName);
                return null;
            }
            GameObject obj;
            if (pool.free.Count > 0)
            {
                obj = pool.free[pool.free.Count - 1];
                pool.free.RemoveAt(pool.free.Count - 1);
            }
            else
            {
                obj = Create(poolName);
            }
            obj.SetActive(true);
            return obj;
        }

        // The pool is the one the object came from.
        public void Recycle(GameObject obj)
        {
            string poolName;
            if (m_Owner.TryGetValue(obj, out poolName))
            {
                Recycle(poolName, obj);
            }
            else
            {
                Destroy(obj);
            }
        }

        public void Recycle(string poolName, GameObject obj)
        {
            Pool pool = m_Pools[poolName];
            if (pool.free.Contains(obj))
            {
                return;
            }
            obj.SetActive(false);
            obj.transform.SetParent(transform);
            if (pool.free.Count < pool.maxCount)
            {
                pool.free.Add(obj);
            }
            else
            {
                m_Owner.Remove(obj);
                Destroy(obj);
            }
        }

        private GameObject Create(string poolName)
        {
            GameObject obj = Instantiate(m_Pools[poolName].prefab);
            m_Owner[obj] = poolName;
            return obj;
        }
    }

    // Plays its effect's particles when enabled and gives the effect back to its pool a second later.
    public class ParticleCtrller : MonoBehaviour
    {
        private const float LifeTime = 1f;
        private float m_Left;

        private void OnEnable()
        {
            m_Left = LifeTime;
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
            {
                p.Clear();
                p.Play();
            }
        }

        private void Update()
        {
            m_Left -= Time.deltaTime;
            if (m_Left <= 0f)
            {
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
            }
        }
    }
}
