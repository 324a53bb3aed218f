/*
 * Counts down from StartClock, which sets the time and the callback. Update subtracts frame time
 * only while a callback is held. The label shows whole seconds, rounded up.
 */
using UnityEngine;

namespace Game_12200100
{
    /// <summary>
    /// 倒计时：显示剩余的秒数，时间到时调用一次 TimeOutEvent
    /// </summary>
    public class UIClock : MonoBehaviour
    {
        public delegate void TimeOutEvent();

        public UILabel Label_Time;

        private float timeLeft;
        private TimeOutEvent onTimeOut;
        private bool addZero;
        private bool hideAtZero;

        /// <summary>
        /// isAddZero: 不足两位补零；isHideAtZero: 时间到时不显示数字
        /// </summary>
        public void StartClock(int timeOut, TimeOutEvent timeOutEvent, bool isAddZero, bool isHideAtZero = false)
        {
            // A negative time becomes 0, so the callback fires on the next frame. A null callback
            // only shows the number and never counts down.
            timeLeft = Mathf.Max(timeOut, 0);
            onTimeOut = timeOutEvent;
            addZero = isAddZero;
            hideAtZero = isHideAtZero;
            ShowTime();
        }

        /// <summary>
        /// 时间立即到
        /// </summary>
        public void SetTimeOver()
        {
            timeLeft = 0;
            ShowTime();
        }

        void Update()
        {
            if (onTimeOut == null)
            {
                return;
            }
            timeLeft = Mathf.Max(timeLeft - Time.deltaTime, 0);
            ShowTime();
            if (timeLeft <= 0)
            {
                // The callback is cleared before it runs, so it fires once and may restart the
                // clock from inside itself.
                TimeOutEvent timeOutEvent = onTimeOut;
                onTimeOut = null;
                timeOutEvent();
            }
        }

        private void ShowTime()
        {
            // Rounding up shows 3 for 2.3 s left and 1 for 0.4 s, so 0 appears only at exactly
            // zero. With addZero, 5 shows as 05.
            int seconds = (int)System.Math.Ceiling(timeLeft);
            if (seconds == 0 && hideAtZero)
            {
                Label_Time.text = string.Empty;
            }
            else
            {
                Label_Time.text = addZero ? seconds.ToString("00") : seconds.ToString();
            }
        }
    }
}
