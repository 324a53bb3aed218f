/*
 * Holds a background-music AudioSource and plays a loading clip on it once. PlayLoadingMusic loads
 * the clip from Resources on first use and reuses it after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game_12200100
{
    // 音效管理器 中心节点
    public class ZENVABEXAudioManager : Singleton<ZENVABEXAudioManager> 
    {
        /// <summary>
        /// 背景音乐声源
        /// </summary>
        AudioSource Audio_GameBG;

        /// <summary>
        /// 声音监听
        /// </summary>
        AudioListener audioListener;

        AudioClip loadingClip;

        IEnumerator Start()
        {
            // Waits until the end of the first frame, then one more frame, and then finishes.
            yield return new WaitForEndOfFrame();

            yield return null;
        }

        // 组件更新
        void Update()
        {
        }

        public void Init()
        {
            Debug.LogError("暂时注释，需要修复");
        }

        /// <summary>
        /// 播放准备音效
        /// </summary>
        public void PlayLoadingMusic()
        {
            // The clip is cached after the first load, so later calls skip the Resources lookup.
            if (loadingClip == null)
            {
                loadingClip = Resources.Load("Audio/BGM/loading") as AudioClip;
            }

            Audio_GameBG.clip = loadingClip;
            // Looping is off, so the clip plays a single time.
            Audio_GameBG.loop = false;
            Audio_GameBG.Play();
        }
    }
}
