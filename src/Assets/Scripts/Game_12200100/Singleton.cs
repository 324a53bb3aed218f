/*
 * Generic lazy singleton for components: Instance returns the cached component, else finds one in
 * the scene, else adds one to a persistent GameObject named after the type.
 */
using UnityEngine;
using Game_12200100;

/// <summary>
/// 基于mono的单例
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // An existing scene component of type T is reused first; a new one is made only
                // when none exists.
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    string instanceName = typeof(T).ToString();
                    // A GameObject already carrying the type's name is reused as the host before a
                    // new one is created.
                    GameObject instanceGO = GameObject.Find(instanceName);
                    if (instanceGO == null)
                    {
                        instanceGO = new GameObject(instanceName);
                    }
                    // Only a host chosen here is kept across scene loads; a component found above
                    // is not marked.
                    DontDestroyOnLoad(instanceGO);
                    _instance = instanceGO.AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    protected void OnInstance()
    {

    }

    public virtual void OnApplicationQuit()
    {
        // Clearing on quit stops the static from referring to a destroyed object.
        _instance = null;
    }

    /// <summary>
    /// 让该类物体,默认动态创建的物体都不能是自己的子节点
    /// </summary>
    protected void SetParent(string parentGOName)
    {
        if (parentGOName != null)
        {
            GameObject parent = GameObject.Find(parentGOName);
            if (parent == null)
            {
                parent = new GameObject();
                parent.name = parentGOName;
            }
            this.transform.parent = parent.transform;
        }
    }
}
