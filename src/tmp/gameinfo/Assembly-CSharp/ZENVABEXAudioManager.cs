/*
 * Singleton audio helper. PlayLoadingMusic loads the Audio/BGM/loading clip from Resources, caches
 * it and plays it once without looping on the background AudioSource. Init only logs an error.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


    public class ZENVABEXAudioManager :Singleton<ZENVABEXAudioManager>
    {

        private AudioSource Audio_GameBG;//背景声音
        private AudioListener audioListener;
        private AudioClip loadingClip;
        
		IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
            yield return null;
        }
        void Update()
        {

        }
        public void Init()
        {
			Debug.LogError ("暂时注释，需要修复");
        }

		public void PlayLoadingMusic()
		{
			// The clip is loaded on the first call and reused afterwards, so later calls skip
			// Resources.Load.
			if(loadingClip == null)
			{
                loadingClip = Resources.Load("Audio/BGM/loading") as AudioClip;
			}
			Audio_GameBG.clip = loadingClip;
            Audio_GameBG.loop = false;
			Audio_GameBG.Play();
		}
    }
