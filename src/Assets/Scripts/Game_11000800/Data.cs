/*
 * Message IDs and payload shapes for game 11000800: countdown and begin notices, bets over 12
 * areas, cancelling and repeating bets, selectable bet buttons, end-of-round accounting over 180
 * entries, auto play and audio clips. The per-area arrays share the count 12, so an area index
 * runs 0 to 11 across AllNoteDatatag, CancelNotetag, ContinueNotetag and iNotePoint.
 */
namespace Game_11000800
{

    //enum ASS_GAME_MSG_TYPE 消息类型
    public enum ASS_GAME_MSG_TYPE
    {
        ASS_GM_GAME_STATION = 2,					//framework send game station message
        ASS_CD_BEGIN = 50,					//构林倒计时
        ASS_GAME_BEGIN = 51,					//构
        ASS_SEND_GAMESTATE = 52,					//游戏状态改变
        ASS_GAMESTATE_UPDATE = 53,					//更新游戏状态
        ASS_HOURSE_RUNNING = 54,					//rung
        ASS_GAMEDATA = 55,					//游戏全部数据
        ASS_PLAYER_NOTE = 56,					//玩家下注
        ASS_PLAYER_KEY_NOTE = 57,					//玩家全串下注
        ASS_PLAYER_CONTINUE_NOTE = 58,					//重复上局下注
        ASS_PLAYER_CANCEL_NOTE = 59,					//取消下注
        ASS_SUPPER_APPLY = 60,					//上庄申请
        ASS_USER_NOTEINFO = 61,					//用户下注信息
        ASS_SECOND_PRIZE = 62,					//二八杠选择下注框表示的含义
        /// <summary>
        /// No member has value 63 or 74, so those numbers cast to unnamed values.
        /// </summary>
        ASS_PLAY_MUSIC = 64,					//play backgroud music
        ASS_SHUFFLE_CARD = 65,					//发牌指令
        ASS_ACCOUNT = 66,					//结算表示
        ASS_HUCARD = 67,					//放胡牌指令
        ASS_ACCOUNT_NORMAL = 68,
        ASS_ACCOUNT_BARREN = 69,
        ASS_GAME_PLAY = 70,
        ASS_AUTO = 71,					//auto play message
        ASS_SAFE_FINISH = 72,					//game safe finish
        ASS_ROBOT_CHANGEDESK = 73,					//machine change table
        ASS_PLAYER_INFOTAG = 75,
        ASS_GM_SEND_USERLOST_INFO = 201,				//时时系统消息，玩家掉线
        /// <summary>
        /// MSG_S_C_MAX follows 201 implicitly, so it is 202, one past the largest named ID.
        /// </summary>
        MSG_S_C_MAX,
    }

    /// <summary>
    /// Accounttag and AccountTag differ only in letter case. C# treats them as two distinct types
    /// with unrelated fields.
    /// </summary>
    public struct Accounttag
    {
        public uint iState;	//0表示始终结算，1表示半途结算
        public int Tick;	//倒计时时间差
    }

    public struct CDBeginStruct
    {
        public bool bStartGame;
        public byte bDeskStation;
    };

    public struct BeginPlayStruct
    {
        public byte bDeskStation;
    };

    //玩家下注信息
    public struct AllNoteDatatag
    {
        [MyTypeAttribute(12)]
        public int[] AreaNotes;		 //所有玩家一共下注的筹码
        public int TotalNotes;
    }

    public struct CancelNotetag
    {
        [MyTypeAttribute(12)]
        public int[] NoteMoney;		//玩家自己在某个区域下注的筹码
        public int nDeskStation;		//玩家座位放到上轮下注中去
    }

    public struct ContinueNotetag
    {
        public int nDeskStation;
        [MyTypeAttribute(12)]
        public int[] AreaNoteMoney;
    }


    public struct CollectNoteStruct
    {
        public int NoteTotal;
        public byte bDeskStation;

    };

    //可选择下注框的结构体
    public struct CanSelectNotetag
    {
        /// <summary>
        /// Five selectable note values sit beside a 12-entry byte array, so each value in
        /// iNotePoint fits only 0 to 255.
        /// </summary>
        [MyTypeAttribute(5)]
        public int[] iCanSelectNotes;//可选择框
        [MyTypeAttribute(12)]
        public byte[] iNotePoint;		//可选择框的数值
        public int iWinLose;		//最大能赢的钱
    }

    //开游戏结算结构体
    public struct AccountTag
    {
        /// <summary>
        /// WinLoseMoney and iTax are both 180-entry int arrays sized through MyTypeAttribute.
        /// </summary>
        [MyTypeAttribute(180)]
        public int[] WinLoseMoney;				//表示自己赢或输多少钱
        [MyTypeAttribute(180)]
        public int[] iTax;						//表示玩家要交的税收
        public int iKind;						//可能出现的情况
    }



    public struct AutoStruct
    {
        public byte bDeskStation;
        public bool bAuto;
    };

    public struct AudioInfo
    {
        /// <summary>
        /// Unlike the other payloads, this holds a string and a float, with no buffer and no size
        /// attribute.
        /// </summary>
        public string strAudio;	//音频名称
        public float time;		//音频播放时间
    };
}
