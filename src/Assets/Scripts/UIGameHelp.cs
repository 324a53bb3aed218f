/*
 * Fills the payout table from the shared points array and lights the icons of the last round's
 * winning lines.
 */
using UnityEngine;

namespace Game_12101100
{
    /// <summary>
    /// 帮助(预制体 Game_Help)：赔率表，每种图标(AnimationKind)一行，5..2 连的倍数取自游戏信息的 mPoint
    /// (GameUIManager_12101100.mAnimationPoint，下标 种类*4+连数-2)；上一局中奖线的图标(中奖代码 种类+16*连数)亮起 Obj_Wins
    /// </summary>
    public class UIGameHelp : MonoBehaviour
    {
        public UILabel[] UILb_Points;
        public GameObject[] Obj_Wins;
        public UIButton UIBtn_Close;

        void Start()
        {
            EventDelegate.Set(UIBtn_Close.onClick, () => ShowHelp(false));
        }

        public void ShowHelp(bool bShow)
        {
            gameObject.SetActive(bShow);
        }

        public void ShowPrizePoint(byte[] lineAniPoint, byte prizeLineCount)
        {
            int[] points = GameUIManager_12101100.Instance.mAnimationPoint;
            for (int kind = 0; kind < UILb_Points.Length; kind++)
            {
                string text = string.Empty;
                for (int count = 5; count >= 2; count--)
                {
                    // Only positive multipliers are listed, from 5 down to 2: kind 1 reads
                    // points[7] down to points[4].
                    if (0 < points[kind * 4 + count - 2])
                    {
                        text += (text.Length > 0 ? " " : string.Empty) + count + "个" + points[kind * 4 + count - 2] + "倍";
                    }
                }
                UILb_Points[kind].text = text;
                // All highlights are cleared before the winning lines mark their own.
                Obj_Wins[kind].SetActive(false);
            }
            // Bounded by both prizeLineCount and the array length; zero codes are skipped.
            for (int i = 0; i < prizeLineCount && i < lineAniPoint.Length; i++)
            {
                if (0 < lineAniPoint[i])
                {
                    // Modulo 16 keeps the kind: code 53 = 5 + 16*3 lights kind 5.
                    Obj_Wins[lineAniPoint[i] % 16].SetActive(true);
                }
            }
        }
    }
}
