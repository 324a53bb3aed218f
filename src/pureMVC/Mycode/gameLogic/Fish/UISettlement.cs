/*
 * ShowInfo fills the labels, and a static delegate set in Awake and cleared in OnDestroy lets
 * outside code refresh the shown money only while a window exists.
 */
using UnityEngine;

namespace Game_Fish
{
    /// <summary>
    /// 捕鱼结算窗口：本次赢的钱、身上的钱和每种鱼捕获的条数；关闭继续游戏，或离开游戏
    /// </summary>
    public class UISettlement : MonoBehaviour
    {
        /// <summary>
        /// 窗口打开时，座位的钱变化后刷新显示
        /// </summary>
        public static mydelegate ReSetMyMoney;

        public UILabel UILbl_WinMoney;
        public UILabel UILbl_Money;
        /// <summary>
        /// 鱼种 1..31 的捕获条数
        /// </summary>
        public UILabel[] UILbl_FishCounts;
        public UIButton UIBtn_Close;
        public UIButton UIBtn_Exit;

        void Awake()
        {
            // Each new window overwrites the delegate, so only the latest window gets refreshed.
            ReSetMyMoney = ShowMoney;
        }

        void Start()
        {
            EventDelegate.Set(UIBtn_Close.onClick, OnBtnClose);
            EventDelegate.Set(UIBtn_Exit.onClick, OnBtnExit);
        }

        void OnDestroy()
        {
            // After this, a caller that invokes the delegate without a null check throws.
            ReSetMyMoney = null;
        }

        public void ShowInfo(int winMoney, int money, uint[] fishCounts)
        {
            UILbl_WinMoney.text = winMoney.ToString();
            ShowMoney(money);
            // Stops at the shorter array: with 31 labels and 40 counts, 31 labels are filled, and
            // any extra labels keep their old text.
            for (int i = 0; i < fishCounts.Length && i < UILbl_FishCounts.Length; i++)
            {
                UILbl_FishCounts[i].text = fishCounts[i].ToString();
            }
        }

        private void ShowMoney(int money)
        {
            UILbl_Money.text = money.ToString();
        }

        public void OnBtnClose()
        {
            Loading.Instance.DestroyGameObject(gameObject);
        }

        private void OnBtnExit()
        {
            // Leaves through the active game manager, which asks NetWServer to quit the game.
            NetWServer.Instance.GameManager.GameBase_QuitGame();
        }
    }
}
