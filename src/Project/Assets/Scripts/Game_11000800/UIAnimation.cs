/*
 * Awake hides every animation. Each StartAnimation call runs its own coroutine that shows one
 * object, waits, hides it and calls back. StopAnimation stops all of them, so pending callbacks
 * never fire.
 */
using System.Collections;
using UnityEngine;

namespace Game_11000800
{
    /// <summary>
    /// 开奖的大动画，按序号：0 鲨鱼出场，1 金鲨，2 银鲨，3 亮球，4-11 各动物(与下注区域同号)，12 彩金。
    /// 每个动画播放指定的秒数后隐藏并回调，几个动画可以同时播放
    /// </summary>
    public class UIAnimation : MonoBehaviour
    {
        public GameObject[] Animations;

        void Awake()
        {
            StopAnimation();
        }

        public void StartAnimation(int index, float seconds, CBDelegate onComplete)
        {
            // The index must be within Animations; starting the same index twice lets the first
            // run hide it early: (1, 3 s) then (1, 5 s) one second later hides it at 3 s, though
            // the second callback still fires at 6 s.
            StartCoroutine(PlayAnimation(Animations[index], seconds, onComplete));
        }

        private IEnumerator PlayAnimation(GameObject animation, float seconds, CBDelegate onComplete)
        {
            animation.SetActive(true);
            yield return new WaitForSeconds(seconds);
            animation.SetActive(false);
            if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>
        /// 停止并隐藏所有动画，不回调
        /// </summary>
        public void StopAnimation()
        {
            StopAllCoroutines();
            for (int i = 0; i < Animations.Length; i++)
            {
                Animations[i].SetActive(false);
            }
        }
    }
}
