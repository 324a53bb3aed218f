/*
 * One guessing round runs as a loop. ShowColorCard resets the panel, and a guess disables both
 * buttons until SetColorCardData brings back the server's card. That reply either re-enables the
 * buttons or hides the panel. mWin links the reply to the close button, which settles winnings
 * instead of hiding.
 */
using UnityEngine;

namespace Game_12101100
{
    /// <summary>
    /// 猜大小(预制体 Game_DaXiao)：显示待领的赢分和最近开出的牌(GameUIManager_12101100.mColorHistory)，猜大或小发给服务器
    /// (ASS_GUESSCARDCOLOR，mSelectColor 是 CARD_TYPE)，显示服务器开出的牌和新的赢分；猜中后收分向服务器结算
    /// (ASS_ACCOUNT_REQ)。服务器结束这一轮(mState 大于 1：没猜中或已结算)后关闭。牌的精灵是 UI_Card_牌值(十六进制)
    /// </summary>
    public class UIColorCard : MonoBehaviour
    {
        public UILabel UILb_WinMoney;
        public UISprite UISprite_Card;
        public UISprite[] UISprite_History;
        public UIButton UIBtn_Da;
        public UIButton UIBtn_Xiao;
        public UIButton UIBtn_Close;

        private bool mWin = false;//猜中过，关闭时要结算

        void Start()
        {
            // Both guess buttons share one handler and are told apart by UIButton.current.
            EventDelegate.Set(UIBtn_Da.onClick, OnBtnGuess);
            EventDelegate.Set(UIBtn_Xiao.onClick, OnBtnGuess);
            EventDelegate.Set(UIBtn_Close.onClick, OnBtnClose);
        }

        public void ShowColorCard(int money, bool bShow)
        {
            gameObject.SetActive(bShow);
            if (!bShow)
            {
                return;
            }
            // A Hide left over from an earlier round is cancelled so that it cannot close the
            // reopened panel.
            CancelInvoke("Hide");
            mWin = false;
            UILb_WinMoney.text = money.ToString();
            UISprite_Card.spriteName = "UI_Card_Back";
            ShowHistory();
            ActiveGuessColor();
        }

        public void SetColorCardData(GuessColorCard info)
        {
            // A zero card leaves the current face, such as the card back, in place.
            if (0 < info.mCard)
            {
                // Formats the card as two hex digits, so card 26 gives UI_Card_1A.
                UISprite_Card.spriteName = "UI_Card_" + info.mCard.ToString("X2");
            }
            UILb_WinMoney.text = info.mWinMoney.ToString();
            GameUIManager_12101100.Instance.UILb_WinMoney.text = info.mWinMoney.ToString();
            ShowHistory();
            // Any positive win counts, so closing the panel now settles instead of hiding.
            mWin = 0 < info.mWinMoney;
            GameUIManager_12101100.Instance.PlayMusic(mWin ? MusicKind.MUSIC_CARDCOLOR_WIN : MusicKind.MUSIC_CARDCOLOR_LOSE);
            // Above 1 the panel hides after 2 s; otherwise another guess is allowed.
            if (1 < info.mState)
            {
                Invoke("Hide", 2f);
            }
            else
            {
                ActiveGuessColor();
            }
        }

        /// <summary>
        /// 可以再猜
        /// </summary>
        public void ActiveGuessColor()
        {
            UIBtn_Da.isEnabled = true;
            UIBtn_Xiao.isEnabled = true;
        }

        private void OnBtnGuess()
        {
            GuessColorCard guess = new GuessColorCard();
            guess.mSelectColor = (byte)(UIButton.current == UIBtn_Da ? CARD_TYPE.CARD_DA : CARD_TYPE.CARD_XIAO);
            // The buttons stay disabled until the reply, so only one guess is in flight at a time.
            UIBtn_Da.isEnabled = false;
            UIBtn_Xiao.isEnabled = false;
            GameUIManager_12101100.Instance.SendMessageToServer<GuessColorCard>(guess, ASS_MSG_TYPE.ASS_GUESSCARDCOLOR);
            GameUIManager_12101100.Instance.PlayMusic(MusicKind.MUSIC_CARDCOLOR_CLICK);
        }

        private void OnBtnClose()
        {
            // After a win, closing only requests settlement and disables guessing; the panel is
            // not hidden here.
            if (mWin)
            {
                UIBtn_Da.isEnabled = false;
                UIBtn_Xiao.isEnabled = false;
                GameUIManager_12101100.Instance.SendMessageToServer(ASS_MSG_TYPE.ASS_ACCOUNT_REQ);
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// 最近开出的牌，最新的在前
        /// </summary>
        private void ShowHistory()
        {
            System.Collections.Generic.List<byte> history = GameUIManager_12101100.Instance.mColorHistory;
            for (int i = 0; i < UISprite_History.Length; i++)
            {
                // Reads from the end of the list, newest first, and blanks any extra slots.
                // History [3, 7, 9] in four slots shows 09, 07, 03 and one empty slot.
                UISprite_History[i].spriteName = i < history.Count ? "UI_Card_" + history[history.Count - 1 - i].ToString("X2") : string.Empty;
            }
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
