/*
 * Shows a coin stack that grows for a money change, then swaps it for a label with the amount
 * inside a coloured box. InitData turns the reward rate into a stack height in coins and lets
 * Update run. Update grows the stack at a fixed speed and shows the label when the target height
 * is reached. Separately, after 4.3 s it starts the TweenAlpha fade, and the fade's finish
 * callback disables this component.
 */
using UnityEngine;

namespace Game_40000100
{
    public class UIMoneyEffect_40000100 : MonoBehaviour
    {
        public UILabel UILbl_Money;
        public UISprite UISprite_MoneyBox;
        public UISprite UISprite_Money;
        public Transform Trans_MoneyAnimation;
        float HideTime = 4.3f;
        bool IsStartMove = false;
        bool IsUp = false;
        int CoinHeight = 4;
        int CoinWidth = 24;
        float MoveSpeed = 150;
        float CurrentY = 0f;
        int CurrentRateNum = 0;
        int TotalRateNum = 0;
        int TotalMoneyNum = 0;
        void Awake()
        {
            // The label stays hidden until the stack has finished growing.
            UILbl_Money.gameObject.SetActive(false);
        }
        public void SetDepth(int depth)
        {
            UILbl_Money.depth = depth;
            // The box is one depth below the label, so the label draws on top.
            UISprite_MoneyBox.depth = depth - 1;
        }
        public void InitData(int totalMoney, int rateNum, bool isRed, bool isUp)
        {
            CurrentY = 0f;
            CurrentRateNum = 0;
            IsUp = isUp;
            // The rate maps to a stack height: up to 20 it is unchanged, from 21 to 100 one coin
            // is added per 5, and above 100 it starts at 40, adds one per 50 and is capped at 45.
            // For example, 60 gives 28, 100 gives 36, 300 gives 44 and 400 gives 45.
            if (rateNum <= 20)
            {
                TotalRateNum = rateNum;
            }
            else if (rateNum > 20 && rateNum <= 100)
            {
                int tempNum = (rateNum - 20) / 5;
                TotalRateNum = 20 + tempNum;
            }
            else if (rateNum > 100)
            {
                int tempNum = (rateNum - 100) / 50;
                TotalRateNum = 40 + tempNum;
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
                    TweenAlpha tween = GetComponent<TweenAlpha>();
                    tween.enabled = true;
                    tween.SetOnFinished(new EventDelegate.Callback(DestroyMoney));
                }
            }
            // With a zero or negative stack height this returns on the first frame, so the stack
            // never grows and the label never appears.
            if (CurrentRateNum >= TotalRateNum)
            {
                return;
            }
            CurrentY += Time.deltaTime * MoveSpeed;
            // The cast applies to CurrentY before the integer division by the 4-unit coin height.
            // For example, CurrentY 37.5 gives 9 coins and a sprite 36 units high. At 150 units
            // per second, a 28-coin stack takes about 0.75 s.
            CurrentRateNum = (int)CurrentY / CoinHeight;
            UISprite_Money.SetDimensions(CoinWidth, CurrentRateNum * CoinHeight);
            Trans_MoneyAnimation.localPosition = new Vector3(Trans_MoneyAnimation.localPosition.x, CurrentY + 15, Trans_MoneyAnimation.localPosition.z);
            if (CurrentRateNum >= TotalRateNum)
            {
                Trans_MoneyAnimation.gameObject.SetActive(false);
                UILbl_Money.gameObject.SetActive(true);
                if (IsUp)
                {
                    // Upward effects put the label 20 above the stack top, downward ones 3 below
                    // it.
                    UILbl_Money.transform.localPosition = new Vector3(0f, CurrentRateNum * CoinHeight + 20, 0);
                }
                else
                {
                    UILbl_Money.transform.localPosition = new Vector3(0f, CurrentRateNum * CoinHeight - 3, 0);
                }

                UILbl_Money.text = TotalMoneyNum.ToString();
                UISprite_MoneyBox.SetDimensions(UILbl_Money.width+8, 18);
            }
        }
        void DestroyMoney()
        {
            this.enabled = false;
        }
    }
}
