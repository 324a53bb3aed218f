/*
 * Animates a stack of money growing above a player's gun, then shows the amount won in a red or
 * green box. InitData turns the multiplier into a stack height in rows, capped at 30, and starts
 * Update. Update raises the stack at 150 units per second in 6-unit rows until it reaches that
 * height, then hides the animation and shows the label. HideObject fades the effect out. When the
 * fade ends, the effect disables itself and tells the player group to show money.
 */
using UnityEngine;

namespace Game_40000108
{
    public class UIMoneyEffect_40000108 : MonoBehaviour
    {

        public UILabel UILbl_Money;
        public UISprite UISprite_MoneyBox;
        public UISprite UISprite_Money;
        public Transform Trans_MoneyAnimation;

        bool IsStartMove;
        bool IsUp = false;
        float CurrentY;
        int CurrentRateNum = 0;
        int TotalRateNum;
        int TotalMoneyNum;
        float MoveSpeed = 150;
        UIPlayerGroup_40000108 PlayerGun_;

        void Awake()
        {
            // The label stays hidden until the stack finishes growing.
            UILbl_Money.gameObject.SetActive(false);
        }

        public void SetDepth(int depth)
        {
            UILbl_Money.depth = depth;
            // The box sits one depth below the label so the text draws on top of it.
            UISprite_MoneyBox.depth = depth - 1;
        }

        /// <summary>
        /// 變魚的價錢計算 :
        /// <100 = ((RateNum + 40) / 10)   
        /// else if<200 = ((RateNum + 200) / 20)  
        /// else = ((RateNum + 800) / 40)   
        /// 最大30格
        /// </summary>
        /// <param name="totalMoney"></param>
        /// <param name="rateNum"></param>
        public void InitData(int totalMoney, int rateNum, bool isRed, bool isUp, UIPlayerGroup_40000108 PlayerGun)
        {
            PlayerGun_ = PlayerGun;
            CurrentY = 0;
            CurrentRateNum = 0;
            IsUp = isUp;

            // Examples: rateNum 50 gives (50+40)/10 = 9 rows, and 150 gives 350/20 = 17. rateNum
            // 400 gives 1200/40 = 30. Integer division truncates, and from 440 upward the 30-row
            // cap applies.
            if (rateNum < 100)
            {
                TotalRateNum = (rateNum + 40) / 10;
            }
            else if (rateNum < 200)
            {
                TotalRateNum = (rateNum + 200) / 20;
            }
            else
            {
                TotalRateNum = (rateNum + 800) / 40;
            }
            if (TotalRateNum > 30)
            {
                TotalRateNum = 30;
            }

            UISprite_MoneyBox.spriteName = isRed ? "UI_PlayerMoneyRed" : "UI_PlayerMoneyGreen";
            TotalMoneyNum = totalMoney;
            IsStartMove = true;
        }
        public void HideObject()
        {
            GetComponent<TweenAlpha>().enabled = true;
            GetComponent<TweenAlpha>().SetOnFinished(DestroyMoney);
        }

        void Update()
        {
            if (!IsStartMove)
            {
                return;
            }
            if (CurrentRateNum >= TotalRateNum)
            {
                return;
            }

            CurrentY += Time.deltaTime * MoveSpeed;
            // The cast applies before the division, so the row count counts whole 6-unit steps of
            // CurrentY. The sprite height snaps in 6-unit steps, while the animation object
            // follows CurrentY smoothly, 15 units above it.
            CurrentRateNum = (int)CurrentY / 6;
            UISprite_Money.SetDimensions(32, CurrentRateNum * 6);
            Trans_MoneyAnimation.localPosition = new Vector3(Trans_MoneyAnimation.localPosition.x, CurrentY + 15, Trans_MoneyAnimation.localPosition.z);

            if (CurrentRateNum >= TotalRateNum)
            {
                Trans_MoneyAnimation.gameObject.SetActive(false);
                UILbl_Money.gameObject.SetActive(true);
                // With IsUp the label sits 20 units above the stack top; otherwise it sits 3 units
                // below it.
                if (IsUp) 
                {
                    UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * 6 + 20, 0);
                }
                else 
                {
                    UILbl_Money.transform.localPosition = new Vector3(0, CurrentRateNum * 6 -3 , 0);
                }
                UILbl_Money.text = TotalMoneyNum.ToString();
                UISprite_MoneyBox.SetDimensions(UILbl_Money.width + 8, 18);
            }
        }
        void DestroyMoney()
        {
            enabled = false;
            PlayerGun_.ShowMoney();
        }
    }
}
