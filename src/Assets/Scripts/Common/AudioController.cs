/*
 * Keeps one AudioSource per name, each on its own child GameObject under a shared pool object that
 * the first GetPlayer call creates. Callers get the same source back for the same name.
 * StopPlayerList stops the source on every direct child of the pool.
 */
using UnityEngine;

/// <summary>
/// 游戏声音的播放器列表：每个名字一个 AudioSource，都在 AudioManagerPool 下
/// </summary>
public class AudioController
{
    private static AudioController instance;

    private GameObject pool;

    public static AudioController GetInstance()
    {
        if (instance == null)
        {
            instance = new AudioController();
        }
        return instance;
    }

    /// <summary>
    /// 名字对应的播放器，没有就新建
    /// </summary>
    public AudioSource GetPlayer(string name)
    {
        if (pool == null)
        {
            pool = new GameObject("AudioManagerPool");
        }
        // FindChild searches only direct children of the pool. The first request for a name
        // creates the child and attaches its AudioSource, and later requests reuse it.
        Transform player = pool.transform.FindChild(name);
        if (player == null)
        {
            player = new GameObject(name).transform;
            player.parent = pool.transform;
            player.gameObject.AddComponent<AudioSource>();
        }
        return player.GetComponent<AudioSource>();
    }

    public void StopPlayerList()
    {
        if (pool == null)
        {
            return;
        }
        foreach (Transform player in pool.transform)
        {
            player.GetComponent<AudioSource>().Stop();
        }
    }
}
