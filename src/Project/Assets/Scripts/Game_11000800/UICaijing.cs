/*
 * StatUpdate shows the previous jackpot at once, then spreads the stored values evenly over the
 * remaining bet time, showing each in turn. EndUpdate() jumps to the last value. EndUpdate(int)
 * shows a given value and clears the count, so a later EndUpdate() leaves that value alone.
 */
using System.Collections;
using UnityEngine;

namespace Game_11000800
{
    /// <summary>
    /// 彩金：下注阶段从上局彩金开始，在剩余时间内依次显示本局彩金的变化(mHandselData 的前 mHandselCount 个)；
    /// 开奖时停在最后的数值
    /// </summary>
    public class UICaijing : MonoBehaviour
    {
        public UILabel UILb_Caijin;

        private int[] mHandsel = new int[0];
        private int mHandselCount;

        public void StatUpdate(GameStateUpdate_Note msg)
        {
            StatUpdate(msg.mHandselData, msg.mHandselCount, msg.mLastHandsel, msg.Tick);
        }

        /// <summary>
        /// leftTick：下注剩余的毫秒数
        /// </summary>
        public void StatUpdate(int[] handselData, int handselCount, int lastHandsel, int leftTick)
        {
            // Stops the previous round's sequence so two runs never write the label together.
            StopAllCoroutines();
            mHandsel = handselData;
            // The count is clamped to the array length, so indexing in ShowHandsel stays in range.
            mHandselCount = Mathf.Clamp(handselCount, 0, handselData.Length);
            UILb_Caijin.text = lastHandsel.ToString();
            if (mHandselCount > 0)
            {
                // Example: 20000 ms left with 4 values gives a 5 s step, and the values show at 5,
                // 10, 15 and 20 s.
                StartCoroutine(ShowHandsel(leftTick / 1000f / mHandselCount));
            }
        }

        private IEnumerator ShowHandsel(float step)
        {
            for (int i = 0; i < mHandselCount; i++)
            {
                yield return new WaitForSeconds(step);
                UILb_Caijin.text = mHandsel[i].ToString();
            }
        }

        /// <summary>
        /// 开奖：停在本局最后的彩金
        /// </summary>
        public void EndUpdate()
        {
            StopAllCoroutines();
            if (mHandselCount > 0)
            {
                // With no values, the label keeps whatever it shows.
                UILb_Caijin.text = mHandsel[mHandselCount - 1].ToString();
            }
        }

        public void EndUpdate(int lastHandsel)
        {
            StopAllCoroutines();
            mHandselCount = 0;
            UILb_Caijin.text = lastHandsel.ToString();
        }
    }
}
