/*
 * Pools AudioSources on this object. A play reuses the first idle source or adds a new one, and
 * the returned index identifies that source for StopGameSound.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game_12101100
{
    /// <summary>
    /// 游戏音效：GameSounds 按 MusicKind 排列，每个正在播放的音效一个 AudioSource，它的序号是播放返回的 ID
    /// </summary>
    public class UIPlayMusic : MonoBehaviour
    {
        public AudioClip[] GameSounds;

        private List<AudioSource> mSources = new List<AudioSource>();

        public int PlayGameSound(MusicKind kind, bool loop = false)
        {
            // A looping source stays busy until it is stopped, so it is never reused while it
            // plays.
            int id = mSources.FindIndex(source => !source.isPlaying);
            if (id < 0)
            {
                id = mSources.Count;
                mSources.Add(gameObject.AddComponent<AudioSource>());
            }
            AudioSource player = mSources[id];
            player.clip = GameSounds[(int)kind];
            player.loop = loop;
            // Volume is read when the sound starts; later setting changes leave sounds that are
            // already playing alone.
            player.volume = GameSet.GameMusicVolume;
            player.Play();
            return id;
        }

        public void StopGameSound(int id)
        {
            // Out-of-range IDs such as -1 are ignored.
            if (0 <= id && id < mSources.Count)
            {
                mSources[id].Stop();
            }
        }
    }
}
