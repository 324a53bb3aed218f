/*
 * Passes a press on a reward button to the main view's SelectPrizeReward with the button's index,
 * except for right-button presses.
 */
using UnityEngine;

namespace Game_12201100
{
    /// <summary>
    /// 彩金选择的一个奖励按钮(12201100)
    /// </summary>
    public class UIReward : MonoBehaviour
    {
        public int index;

        void OnPress()
        {
            if (Input.GetMouseButtonUp(1))
            {
                return;
            }
            GameMainView_12201100.Instance.SelectPrizeReward(index);
        }
    }
}
