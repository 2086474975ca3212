// Stand-in for PathologicalGames PoolManager: a small working replacement written for this project,
// not the library's code. A SpawnPool placed in the scene (its prefabs in prefabList) registers
// under poolName; Spawn reuses a despawned instance of the prefab or makes a new one under the
// pool, places it in world space, activates it and broadcasts OnSpawned; Despawn broadcasts
// OnDespawned and deactivates it. Only the members the game calls, plus the two fields a host sets.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public sealed class SpawnPoolsDict
    {
        private readonly List<SpawnPool> m_Pools = new List<SpawnPool>();

        /// <summary>The live pool of that name registered last.</summary>
        public SpawnPool this[string key]
        {
            get {
                m_Pools.RemoveAll(p => p == null);
                for (int i = m_Pools.Count - 1; i >= 0; i--) {
                    if (m_Pools[i].poolName == key) {
                        return m_Pools[i];
                    }
                }
                throw new KeyNotFoundException("PoolManager: there is no SpawnPool named '" + key + "'");
            }
        }

        internal void Add(SpawnPool pool)
        {
            m_Pools.RemoveAll(p => p == null || p == pool || p.poolName == pool.poolName);
            m_Pools.Add(pool);
        }

        internal void Remove(SpawnPool pool)
        {
            m_Pools.Remove(pool);
        }
    }

    /// <summary>The pool's prefabs by name (read from its prefabList when asked).</summary>
    public sealed class PrefabsDict
    {
        private readonly SpawnPool m_Pool;

        internal PrefabsDict(SpawnPool pool)
        {
            m_Pool = pool;
        }

        public Transform this[string key]
        {
            get {
                foreach (Transform prefab in m_Pool.prefabList) {
                    if (prefab != null && prefab.name == key) {
                        return prefab;
                    }
                }
                throw new KeyNotFoundException("PoolManager: pool '" + m_Pool.poolName + "' has no prefab named '" + key + "'");
            }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "Effect";
        public List<Transform> prefabList = new List<Transform>();

        private sealed class Instance
        {
            public Transform prefab, item;
            public bool spawned;
        }

        private readonly List<Instance> m_Instances = new List<Instance>();
        private PrefabsDict m_Prefabs;

        public PrefabsDict prefabs {
            get { return m_Prefabs ?? (m_Prefabs = new PrefabsDict(this)); }
        }

        private void Awake()
        {
            PoolManager.Pools.Add(this);
        }

        private void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            m_Instances.RemoveAll(i => i.item == null);
            Instance inst = m_Instances.Find(i => !i.spawned && i.prefab == prefab);
            if (inst == null) {
                var go = Instantiate(prefab.gameObject, transform) as GameObject;
                inst = new Instance { prefab = prefab, item = go.transform };
                m_Instances.Add(inst);
            }
            else if (inst.item.parent != transform) {
                inst.item.SetParent(transform, false);
            }
            inst.spawned = true;
            Transform t = inst.item;
            t.position = pos;
            t.rotation = rot;
            t.gameObject.SetActive(true);
            t.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return t;
        }

        public void Despawn(Transform instance)
        {
            Instance inst = m_Instances.Find(i => i.spawned && ReferenceEquals(i.item, instance));
            if (inst == null || instance == null) {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name)
                    + " has not been spawned by this pool (or was despawned already)");
                return;
            }
            inst.spawned = false;
            instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
        }
    }
}
