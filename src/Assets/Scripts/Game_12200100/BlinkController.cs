/*
 * Runs the prize light over the icons under this transform. PlayOpenPrizeAnimation stores the
 * prize values and starts RunLight. RunLight moves a lit spot from the last prize through at least
 * one full lap to the new one, blinks it and calls the callback. PlayOpenPrizeResult lights the
 * prize at once, and InitCarTeam stops any run, so its callback is never reached. lastPrize
 * carries the position from one draw to the next.
 */
using System.Collections;
using UnityEngine;

namespace Game_12200100
{
    /// <summary>
    /// 跑道上 28 个车标的灯(Icon_Team)：开奖时灯从上次的奖跑一圈多停在这次的奖上，然后闪烁
    /// </summary>
    public class BlinkController : MonoBehaviour
    {
        public delegate void OpenPrizeComplete(int prizeSpecial, int prizePoint);

        public const int IconCount = 28;
        public float StepTime = 0.05f;

        /// <summary>
        /// -1 until the first prize is stored; the next run then starts from icon 0.
        /// </summary>
        private int lastPrize = -1;
        private int prizeSpecial = (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_MAX;
        private int prizePoints;

        public int GetPrizePoints()
        {
            return prizePoints;
        }

        public int GetPrizeSpecial()
        {
            return prizeSpecial;
        }

        /// <summary>
        /// 熄灭所有的灯，停下跑灯
        /// </summary>
        public void InitCarTeam()
        {
            StopAllCoroutines();
            CommonTool.StopAllIconLight(transform);
        }

        /// <summary>
        /// 上一次的奖一直闪烁
        /// </summary>
        public void BinkLastPrize()
        {
            // Nothing blinks until a prize has been stored.
            if (lastPrize >= 0)
            {
                Icon(lastPrize).PlayIconBlink(-1, 0.5f);
            }
        }

        /// <summary>
        /// 没有亮着的车标恢复平常的样子(12201100 的车标底框 Light 不亮)
        /// </summary>
        public void LightTeamNormal()
        {
            foreach (Transform icon in transform)
            {
                BlinkCarIcon carIcon = icon.GetComponent<BlinkCarIcon>();
                // Only icons whose light object is off are changed, so a lit prize keeps its look.
                if (carIcon != null && !carIcon.IconLight.activeSelf)
                {
                    carIcon.Light.alpha = 0;
                }
            }
        }

        /// <summary>
        /// 跑灯到 index(跑道位置 0-27)，闪烁后回调
        /// </summary>
        public void PlayOpenPrizeAnimation(int index, int special, int zxh, OpenPrizeComplete onComplete, int points = 0)
        {
            prizeSpecial = special;
            prizePoints = points;
            StartCoroutine(RunLight(index, onComplete));
        }

        /// <summary>
        /// 不跑灯，直接亮在 index 上
        /// </summary>
        public void PlayOpenPrizeResult(int index, int special, int zxh)
        {
            prizeSpecial = special;
            InitCarTeam();
            lastPrize = index;
            // A blink count of 0 leaves the icon steadily lit with no flipping.
            Icon(index).PlayIconBlink(0, StepTime);
        }

        private IEnumerator RunLight(int index, OpenPrizeComplete onComplete)
        {
            int from = Mathf.Max(lastPrize, 0);
            // Always one full lap plus the forward distance. From 5 to 3 gives 28 + 26 = 54 steps,
            // and (5 + 54) % 28 = 3 lands on the target.
            int steps = IconCount + (index - from + IconCount) % IconCount;
            for (int i = 0; i <= steps; i++)
            {
                if (i > 0)
                {
                    // Turning off the previous icon moves the lit spot forward instead of leaving
                    // a trail.
                    Icon((from + i - 1) % IconCount).StopIconBlink();
                }
                Icon((from + i) % IconCount).PlayIconBlink(0, StepTime);
                yield return new WaitForSeconds(StepTime);
            }
            lastPrize = index;
            // The target flips six times at 0.2 s and then stays lit. The callback runs right
            // away, without waiting for the blinking.
            Icon(index).PlayIconBlink(6, 0.2f);
            onComplete(prizeSpecial, prizePoints);
        }

        private BlinkCarIcon Icon(int index)
        {
            return CommonTool.GetIconByIndex(transform, index).GetComponent<BlinkCarIcon>();
        }
    }
}
