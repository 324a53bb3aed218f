/*
 * Holds the client-side state of one betting round for game 12201100 in a singleton that is
 * created on first use. The state covers the game state, the multipliers for each area, the chip
 * values, the local player's stake in each of the 15 areas and in total, and the result history.
 * Server replies arrive as byte arrays, are parsed into structs, and update the stake arrays.
 * Every change then goes through AddMyNote, which moves the same amount out of the displayed game
 * money and asks the main view to redraw the bet labels and the total.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game_12201100
{
    /// <summary>
    /// 游戏数据：状态、倍率、筹码、自己的下注、开奖记录；解析服务器对下注、续押、取消下注的回复
    /// (自己是大厅的玩家 global::CommonBase._MyUserInfo)
    /// </summary>
    public class GameMainMgr_12201100
    {
        private static GameMainMgr_12201100 instance;

        public static GameMainMgr_12201100 Instance
        {
            get
            {
                // Created on the first access and then kept in the static field; nothing in this
                // class resets it.
                if (instance == null)
                {
                    instance = new GameMainMgr_12201100();
                }
                return instance;
            }
        }

        /// <summary>
        /// 当前筹码序号的 PlayerPrefs 键
        /// </summary>
        public string CURCHIP = "CURCHIP_12201100";

        /// <summary>
        /// 车标图片名 UI_JS_车_R/G/Y 里的车(CAR_TYPE / 3)
        /// </summary>
        public string[] strCarType = new string[] { "Benz", "BWM", "Audi", "Volkswagen" };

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

        public List<Game_12200100.ResultIterm> ResultList = new List<Game_12200100.ResultIterm>();

        public void RegParseFun()
        {
        }

        /// <summary>
        /// 下注或退注的回复：NoteMoney 为增减的金额
        /// </summary>
        public void NoteMoney(byte[] data)
        {
            NoteMoneyDataTag msg = DataParse.BytesToStruct<NoteMoneyDataTag>(data);
            // Replies for other seats also reach this method. Only a reply for the local player's
            // seat changes the local stakes.
            if (msg.nDeskStation != global::CommonBase._MyUserInfo.iDeskStation)
            {
                return;
            }
            // NoteMoney is negative for a withdrawn bet, so this one line both adds and removes.
            // AreaIndex must be in 0..14, or the array access throws.
            MyXiaChip[msg.AreaIndex] += msg.NoteMoney;
            AddMyNote(msg.NoteMoney);
        }

        /// <summary>
        /// 续押的回复：续押后自己每个区域的下注和总下注
        /// </summary>
        public void ContinueNote(byte[] data)
        {
            SetMyNotes(DataParse.BytesToStruct<SelfNoteDatatag>(data));
        }

        /// <summary>
        /// 取消下注的回复：取消后自己的下注(全是 0)
        /// </summary>
        public void CancelAllNote(byte[] data)
        {
            SetMyNotes(DataParse.BytesToStruct<SelfNoteDatatag>(data));
        }

        private void SetMyNotes(SelfNoteDatatag msg)
        {
            // Copies exactly 15 values, so SelfAreaNotes must hold at least that many.
            System.Array.Copy(msg.SelfAreaNotes, MyXiaChip, MyXiaChip.Length);
            // The server sends an absolute total, so the difference from the current total is the
            // amount to apply. For example, with a current total of 300, a continue-bet total of
            // 500 gives AddMyNote(200). A cancel total of 0 gives AddMyNote(-300), which hands 300
            // back.
            AddMyNote(msg.SelfTotalNotes - AllNoteMoney);
        }

        private void AddMyNote(int money)
        {
            AllNoteMoney += money;
            // A positive amount leaves the displayed game money and a negative one refunds it, so
            // this value and AllNoteMoney always move by the same amount in opposite directions.
            UseInfoView.Instance.GameTempMoney -= money;
            UseInfoView.Instance.OnUpdateUserInfo();
            GameMainView_12201100.Instance.UpdateBet();
            GameMainView_12201100.Instance.UpdateTotalChips();
        }
    }
}
