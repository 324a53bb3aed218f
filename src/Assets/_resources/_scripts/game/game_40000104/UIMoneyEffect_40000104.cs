/*
 * Shows a stacked-money bar that grows upward and then reveals the amount in a label. InitData
 * maps the payout rate to a bar height in steps and picks a red or green box. Update then raises
 * the bar at 150 units per second in 6-unit steps until it reaches that height. It then swaps the
 * growing animation for the label and sizes the box to the label text. Separately, a 4.3-second
 * timer enables a TweenAlpha fade, and when the fade finishes it disables this component.
 */
using UnityEngine;
namespace Game_40000104
{
    public class UIMoneyEffect_40000104 : MonoBehaviour
    {
        public UILabel UILbl_Money;
        public UISprite UISprite_MoneyBox;
        public UISprite UISprite_Money;
        public Transform Trans_MoneyAnimation;

        private bool IsStartMove = false;
        private bool IsUp = false;
        private float CurrentY = 0;
        private int CurrentRateNum = 0;
        private int TotalRateNum;
        private int TotalMoneyNum;

        /// <summary>
        /// InitData does not reset HideTime, so the fade timer runs only once in the component's
        /// lifetime.
        /// </summary>
        private float HideTime = 4.3f;
        private float MoveSpeed = 150;

        void Awake()
        {
            UILbl_Money.gameObject.SetActive(false);
        }
        public void SetDepth(int depth)
        {
            this.UILbl_Money.depth = depth;
            UISprite_MoneyBox.depth = depth - 1;
        }
        public void InitData(int totalMoney,int rateNum,bool isRed,bool isUp)
        {
            CurrentY = 0;
            CurrentRateNum = 0;
            IsUp = isUp;
            // Rates compress to at most 45 steps: one step per rate up to 20, then one per 5 up to
            // 100, then one per 50. For example, rate 60 gives 20 + 40/5 = 28 steps, and rate 400
            // gives 40 + 300/50 = 46, which is capped at 45.
            if (rateNum <= 20)
            {
                TotalRateNum = rateNum;
            }
            else if (rateNum > 20 && rateNum <= 100)
            {
                int temp = (rateNum - 20) / 5;
                TotalRateNum = 20 + temp;
            }
            else if (rateNum > 100)
            {
                int temp = (rateNum - 100) / 50;
                TotalRateNum = 40 + temp;
                if (TotalRateNum > 45)
                {
                    TotalRateNum = 45;
                }
            }
            UISprite_MoneyBox.spriteName = isRed ? "UI_PlayerMoneyRed" : "UI_PlayerMoneyGreen";
            TotalMoneyNum = totalMoney;
            IsStartMove = true;
        }

        void Update()
        {
            if (!IsStartMove)
            {
                return;
            }
            if (HideTime > 0)
            {
                HideTime -= Time.deltaTime;
                if (HideTime <= 0)
                {
                    GetComponent<TweenAlpha>().enabled = true;
                    GetComponent<TweenAlpha>().SetOnFinished(DestroyMoney);
                }
            }
            // Once the target height is reached, only the fade timer above keeps running.
            if (CurrentRateNum >= TotalRateNum)
            {
                return;
            }
            CurrentY += Time.deltaTime * MoveSpeed;
            // Each step is 6 units of height. For example, after 0.5 s CurrentY is 75, which gives
            // 12 steps, a sprite 72 units tall and the animation object at y 90.
            CurrentRateNum = (int)(CurrentY) / 6;
            UISprite_Money.SetDimensions(32, CurrentRateNum * 6);
            this.Trans_MoneyAnimation.localPosition = new Vector3(this.Trans_MoneyAnimation.localPosition.x, CurrentY + 15, this.Trans_MoneyAnimation.localPosition.z);
            if (CurrentRateNum >= TotalRateNum)
            {
                Trans_MoneyAnimation.gameObject.SetActive(false);
                UILbl_Money.gameObject.SetActive(true);
                // The label sits above the bar when IsUp is set and just below its top otherwise.
                // The box is then given 8 units of padding around the label's width.
                if (IsUp)
                {
                    UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * 6 + 20, 0);
                }
                else
                {
                    UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * 6 - 3, 0);
                }
                this.UILbl_Money.text = TotalMoneyNum.ToString();
                UISprite_MoneyBox.SetDimensions(UILbl_Money.width+8, 18);
            }
        }
        private void DestroyMoney()
        {
            this.enabled = false;
        }
    }
}
