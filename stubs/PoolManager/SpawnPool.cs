// Stand-in for the PoolManager plug-in (Path-o-logical): a pool spawns copies of a prefab under itself and
// keeps despawned ones (inactive) to spawn again.
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
    private readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
    private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

    public void CreatePrefabPool(PrefabPool prefabPool)
    {
        // preloadAmount is ignored here, so no copies are made before the first Spawn;
        // PoolManager's CreatePrefabPool instantiates that many copies at once.
        if (!despawned.ContainsKey(prefabPool.prefab))
        {
            despawned[prefabPool.prefab] = new List<Transform>();
        }
    }

    /// <summary>A copy of the prefab, active, under the pool; a despawned one if there is one.</summary>
    public Transform Spawn(Transform prefab)
    {
        List<Transform> free;
        if (!despawned.TryGetValue(prefab, out free))
        {
            free = despawned[prefab] = new List<Transform>();
        }
        free.RemoveAll(t => t == null);
        Transform instance;
        if (free.Count > 0)
        {
            instance = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
        }
        else
        {
            instance = (Transform)Instantiate(prefab);
            instance.parent = transform;
            prefabOf[instance] = prefab;
        }
        instance.gameObject.SetActive(true);
        return instance;
    }

    public void Despawn(Transform instance)
    {
        Transform prefab;
        if (instance == null || !prefabOf.TryGetValue(instance, out prefab))
        {
            // An instance this pool did not spawn is ignored without a word, where PoolManager
            // logs an error.
            return;
        }
        instance.gameObject.SetActive(false);
        despawned[prefab].Add(instance);
    }

    public void Despawn(Transform instance, float seconds)
    {
        StartCoroutine(DespawnLater(instance, seconds));
    }

    private System.Collections.IEnumerator DespawnLater(Transform instance, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Despawn(instance);
    }
}

public class PrefabPool
{
    public Transform prefab;
    public int preloadAmount;
    public bool _logMessages;

    public PrefabPool(Transform prefab)
    {
        this.prefab = prefab;
    }
}
