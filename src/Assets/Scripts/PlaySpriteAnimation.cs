/*
 * Restarts an NGUI sprite animation and stops it after a number of loops. A new Play cancels the
 * earlier timer, so only the latest call decides when the animation stops.
 */
using UnityEngine;

namespace Game_12101100
{
    /// <summary>
    /// 序列帧动画(UISpriteAnimation)播放几遍后停下
    /// </summary>
    public class PlaySpriteAnimation : MonoBehaviour
    {
        public UISpriteAnimation SpriteAnimation;

        public void Play(int count, bool bPlay)
        {
            CancelInvoke("Stop");
            SpriteAnimation.ResetToBeginning();
            SpriteAnimation.enabled = bPlay;
            if (bPlay)
            {
                // For example, 3 loops of 12 frames at 24 fps stop after 1.5 s.
                Invoke("Stop", count * (float)SpriteAnimation.frames / SpriteAnimation.framesPerSecond);
            }
        }

        private void Stop()
        {
            SpriteAnimation.enabled = false;
        }
    }
}
