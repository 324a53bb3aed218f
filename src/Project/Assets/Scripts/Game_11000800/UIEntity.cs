/*
 * Drives one lamp through three states using the TweenAlpha and UISpriteAnimation on the same
 * object: a fading pass, a steady looping flash, and a plain base image. OnlyShowBG leaves the
 * active state unchanged.
 */
using UnityEngine;

namespace Game_11000800
{
    /// <summary>
    /// 转盘上的一盏灯(Obj_Flash)：跑圈经过时亮起并渐隐，开中的灯循环闪动，结束后只剩底图
    /// </summary>
    public class UIEntity : MonoBehaviour
    {
        /// <summary>
        /// 亮起(并开始渐隐)或熄灭
        /// </summary>
        public void Flash_Show(bool isShow)
        {
            gameObject.SetActive(isShow);
            if (isShow)
            {
                TweenAlpha ta = GetComponent<TweenAlpha>();
                // Restarting the tween makes every pass fade from the start, even if the previous
                // fade has not finished.
                ta.ResetToBeginning();
                ta.enabled = true;
            }
        }

        /// <summary>
        /// 开中的灯：常亮并循环播放闪动的帧动画
        /// </summary>
        public void PlayLoop()
        {
            gameObject.SetActive(true);
            // The fade is turned off so it cannot dim the lamp while the loop plays.
            GetComponent<TweenAlpha>().enabled = false;
            UISpriteAnimation anima = GetComponent<UISpriteAnimation>();
            anima.enabled = true;
            anima.ResetToBeginning();
        }

        /// <summary>
        /// 停止闪动和渐隐，只显示灯的底图
        /// </summary>
        public void OnlyShowBG()
        {
            GetComponent<TweenAlpha>().enabled = false;
            GetComponent<UISpriteAnimation>().enabled = false;
        }
    }
}
