/*
 * Animates a stack of coins for one win and then shows the amount. After InitData, a column grows
 * in 4-pixel rows at 150 pixels per second until it reaches a row count derived from rateNum. Then
 * the rising animation hides and the money label appears in a red or green box sized to the text.
 * Separately, 4.3 seconds after movement starts, TweenAlpha is enabled, and when the fade finishes
 * this component disables itself.
 */
using UnityEngine;

namespace Game_40000102
{
    public class UIMoneyEffect_40000102 : MonoBehaviour
    {
        public UILabel UILbl_Money;
        public UISprite UISprite_MoneyBox;
        public UISprite UISprite_Money;
        public Transform Trans_MoneyAnimation;

        private float HideTime = 4.3f;
        private bool IsStartMove = false;
        private bool IsUp = false;
        private float CurrentY = 0;
        private int CurrentRateNum = 0;
        private int TotalRateNum = 0;
        private int TotalMoneyNum = 0;

        private int CoinHeight = 4;
        private int CoinWidth = 24;

        private float MoveSpeed = 150f;

        void Awake()
        {
            UILbl_Money.gameObject.SetActive(false);
        }

        public void SetDepth(int depth)
        {
            UILbl_Money.depth = depth;
            UISprite_MoneyBox.depth = depth-1;
        }

        public void InitData(int totalMoney,int rateNum,bool isRed,bool isUp)
        {
            CurrentY = 0;
            CurrentRateNum = 0;
            IsUp = isUp;
            // The multiplier is mapped to a row count with shrinking steps. For example, 15 gives
            // 15, 60 gives 20 + 40/5 = 28, 100 gives 36, 350 gives 40 + 250/50 = 45, and 1000 is
            // capped at 45. A rateNum of zero or less leaves TotalRateNum at or below zero, so
            // Update returns before growing and the label never appears.
            if (rateNum <= 20)
            {
                TotalRateNum = rateNum;
            }
            else if (rateNum > 20 && rateNum <=100)
            {
                int b = (rateNum - 20) / 5;
                TotalRateNum = 20 + b;
            }
            else if (rateNum > 100)
            {
                int b = (rateNum - 100) / 50;
                TotalRateNum = 40 + b;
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
                return;

            if (HideTime > 0 )
            {
                HideTime -= Time.deltaTime;
                if (HideTime <= 0)
                {
                    GetComponent<TweenAlpha>().enabled =true;
                    GetComponent<TweenAlpha>().SetOnFinished(DestroyMoney);
                }
            }

            if (CurrentRateNum >= TotalRateNum)
                return;

            CurrentY += Time.deltaTime * MoveSpeed;

            // The cast applies to CurrentY before the integer division. For example, a CurrentY of
            // 10.5 gives 10 / 4 = 2 rows, so the sprite is 8 pixels tall.
            CurrentRateNum = (int)CurrentY / CoinHeight;
            UISprite_Money.SetDimensions(CoinWidth, CurrentRateNum * CoinHeight);
            Trans_MoneyAnimation.localPosition = new Vector3(Trans_MoneyAnimation.localPosition.x, CurrentY+15f, Trans_MoneyAnimation.localPosition.z);

            if (CurrentRateNum >= TotalRateNum)
            {
                Trans_MoneyAnimation.gameObject.SetActive(false);
                UILbl_Money.gameObject.SetActive(true);
                if (IsUp)
                {
                    UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * CoinHeight + 20, 0);
                }
                else
                {
                    UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * CoinHeight-3, 0);
                }
                UILbl_Money.text = TotalMoneyNum.ToString();
                // The box is 8 pixels wider than the label's measured width and a fixed 18 pixels
                // tall, so it must be sized after the text is set.
                UISprite_MoneyBox.SetDimensions(UILbl_Money.width+8,18);
            }
        }

        void DestroyMoney()
        {
            enabled = false;
        }
    }
}
