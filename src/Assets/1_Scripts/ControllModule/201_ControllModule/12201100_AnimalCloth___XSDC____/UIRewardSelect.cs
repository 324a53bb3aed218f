/*
 * Sets up the prize-selection panel. Each button in UIBtn_Reward gets a UIReward with its list
 * index, and its amount label is hidden. A clock of Tick seconds then starts, and if it runs out
 * it selects an index picked at Start. UpdateRewardBase later shows every label with the revealed
 * values and plays the tween on the selected one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game_12201100
{
    /// <summary>
    /// 彩金选择面板：7 秒内不选就随机选一个(12201100)
    /// </summary>
    public class UIRewardSelect : MonoBehaviour
    {
        public List<GameObject> UIBtn_Reward;
        public Game_12200100.UIClock UI_Clock;
        public int Tick = 7;

        void Start()
        {
            for (int i = 0; i < UIBtn_Reward.Count; i++)
            {
                UIReward mReward = UIBtn_Reward[i].AddComponent<UIReward>();
                mReward.index = i;
                Transform t_lable = CommonTool.GetChildrenByName(UIBtn_Reward[i].transform, "Label");
                t_lable.gameObject.SetActive(false);
            }
            UI_Clock.gameObject.SetActive(true);
            // The fallback index is drawn once when the panel starts, not when the clock runs out.
            int index = UnityEngine.Random.Range(0, UIBtn_Reward.Count - 1);
            UI_Clock.StartClock(Tick, delegate ()
            {
                GameMainView_12201100.Instance.SelectPrizeReward(index);
            }, true, false);
        }

        public void UpdateRewardBase(int index, int[] bases)
        {
            // bases must not be longer than UIBtn_Reward. Each label hidden in Start is shown
            // again here.
            for (int i = 0; i < bases.Length; i++)
            {
                Transform t_lable = CommonTool.GetChildrenByName(UIBtn_Reward[i].transform, "Label");
                t_lable.gameObject.SetActive(true);
                UILabel label = t_lable.gameObject.GetComponent<UILabel>();
                label.text = bases[i].ToString();
                if (index == i)
                {
                    TweenPosition tap = label.gameObject.GetComponent<TweenPosition>();
                    tap.PlayForward();
                }
            }
        }
    }
}
