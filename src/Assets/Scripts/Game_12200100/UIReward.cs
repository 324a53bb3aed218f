/*
 * Forwards a press on this object to the main view, selecting the prize reward at this component's
 * index.
 */
using UnityEngine;

namespace Game_12200100
{
    public class UIReward : MonoBehaviour
    {
        public int index;

        void OnPress()
        {
            if (Input.GetMouseButtonUp(1))
            {
                return;
            }
            GameMainView_12200100.Instance.SelectPrizeReward(index);
        }
    }
}
