/*
 * Holds the game state for 12200100 as a lazily created singleton and applies the server's bet
 * replies. Each handler decodes its struct with DataParse and drops replies meant for another
 * seat. It then updates MyXiaChip per area and passes the amount to AddMyNote. AddMyNote keeps
 * AllNoteMoney, the shown GameTempMoney and the bet views in step.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game_12200100
{
    /// <summary>
    /// 游戏数据：状态、倍率、筹码、自己的下注、开奖记录；解析服务器对下注、续押、取消下注的回复
    /// (自己是大厅的玩家 global::CommonBase._MyUserInfo)
    /// </summary>
    public class GameMainMgr_12200100
    {
        private static GameMainMgr_12200100 instance;

        public static GameMainMgr_12200100 Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameMainMgr_12200100();
                }
                return instance;
            }
        }

        /// <summary>
        /// 当前筹码序号的 PlayerPrefs 键
        /// </summary>
        public string CURCHIP = "CURCHIP_12200100";

        public string[] strCarType = new string[] { "Benz", "BMW", "Audi", "Volkswagen" };
        public string[] strColor = new string[] { "Red", "Green", "Yellow" };

        /// <summary>
        /// 游戏状态 GAME_STATE
        /// </summary>
        public int Station;
        public bool IsReceiveData;

        /// <summary>
        /// 15 个区域的倍率
        /// </summary>
        public int[] Base = new int[15];
        public int[] ChipTypes = new int[5];

        /// <summary>
        /// 自己在 15 个区域的下注和总下注
        /// </summary>
        public int[] MyXiaChip = new int[15];
        public int AllNoteMoney;

        public int WinLoseMoney;
        public bool IsAuto;
        public int SelectPrizeIndex;
        public GameObject GridObj;

        public List<ResultIterm> ResultList = new List<ResultIterm>();

        public void RegParseFun()
        {
        }

        /// <summary>
        /// 下注或退注的回复
        /// </summary>
        public void NoteMoney(byte[] data)
        {
            NoteMoneyData msg = DataParse.BytesToStruct<NoteMoneyData>(data);
            if (msg.nDeskStation != global::CommonBase._MyUserInfo.iDeskStation)
            {
                return;
            }
            // AreaIndex must be 0 to 14. A negative NoteMoney lowers the area and the totals by
            // the same rule.
            MyXiaChip[msg.AreaIndex] += msg.NoteMoney;
            AddMyNote(msg.NoteMoney);
        }

        /// <summary>
        /// 续押的回复：上一局每个区域的下注
        /// </summary>
        public void ContinueNote(byte[] data)
        {
            ContinueNoteTag msg = DataParse.BytesToStruct<ContinueNoteTag>(data);
            if (msg.nDeskStation != global::CommonBase._MyUserInfo.iDeskStation)
            {
                return;
            }
            int total = 0;
            // AreaNoteMoney is read at each of the 15 indexes and added on top of bets already
            // placed; the sum is applied to the totals once.
            for (int i = 0; i < MyXiaChip.Length; i++)
            {
                MyXiaChip[i] += msg.AreaNoteMoney[i];
                total += msg.AreaNoteMoney[i];
            }
            AddMyNote(total);
        }

        /// <summary>
        /// 取消下注的回复：自己的下注全部退回
        /// </summary>
        public void CancelAllNote(byte[] data)
        {
            CancelAllNoteTag msg = DataParse.BytesToStruct<CancelAllNoteTag>(data);
            if (msg.nDeskStation != global::CommonBase._MyUserInfo.iDeskStation)
            {
                return;
            }
            // AllNoteMoney still holds the old total here, so passing its negative returns all of
            // it to GameTempMoney and leaves AllNoteMoney at 0. With 300 bet, GameTempMoney gains
            // 300.
            System.Array.Clear(MyXiaChip, 0, MyXiaChip.Length);
            AddMyNote(-AllNoteMoney);
        }

        /// <summary>
        /// Betting 100 raises AllNoteMoney by 100 and lowers GameTempMoney by 100, then both views
        /// refresh. UseInfoView and GameMainView_12200100 must therefore be found in the scene.
        /// </summary>
        private void AddMyNote(int money)
        {
            AllNoteMoney += money;
            UseInfoView.Instance.GameTempMoney -= money;
            UseInfoView.Instance.OnUpdateUserInfo();
            GameMainView_12200100.Instance.UpdateBet();
            GameMainView_12200100.Instance.UpdateTotalChips();
        }
    }
}
