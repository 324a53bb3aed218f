/*
 * Static audio helpers: a card prize effect plays through the main view by name, and stopping all
 * sound goes to the audio controller.
 */
using UnityEngine;

namespace Game_12200100
{
    /// <summary>
    /// 音频管理 通过此脚本播放音频
    /// </summary>
    public class _AudioManager
    {
        public static AudioObject PlayCardPrizeEffectAudio(byte Index)
        {
            // Indices 12 and up play nothing; e.g. 5 plays Card_5.
            if (Index >= 12)
            {
                return null;
            }
            GameMainView_12200100.Instance.PlayEffect("Card_" + Index);
            return null;
        }


        public static void StopAllSound()
        {
            AudioController.GetInstance().StopPlayerList();
        }
    }
}
