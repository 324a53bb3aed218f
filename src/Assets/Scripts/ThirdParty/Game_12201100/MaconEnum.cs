/*
 * Holds the integer codes that game 12201100 uses for logon results, event ids, round states, task
 * kinds, message main ids, bank and registration results, car slots and user states. All of these
 * enums are int-based, so a received int casts straight to them, and a value that no member names
 * still casts without error.
 */
using UnityEngine;

namespace Game_12201100
{
    /// <summary>
    /// Codes run 0 to 23 without gaps and then jump to 100-102; any other value, such as 24 or 99,
    /// casts to an unnamed member and falls to a switch's default branch.
    /// </summary>
    public enum ERR_FG_LOGON_Z_RESULTS
    {
        ERR_GP_ERROR_UNKNOW = 0,
        ERR_GP_LOGON_SUCCESS = 1,
        ERR_GP_USER_NO_FIND = 2,
        ERR_GP_USER_PASS_ERROR = 3,
        ERR_GP_USER_VALIDATA = 4,
        ERR_GP_USER_IP_LIMITED = 5,
        ERR_GP_USER_EXIST = 6,
        ERR_GP_PASS_LIMITED = 7,
        ERR_GP_IP_NO_ORDER = 8,
        ERR_GP_LIST_PART = 9,
        ERR_GP_LIST_FINISH = 10,
        ERR_GP_USER_LOGON = 11,
        ERR_GP_USERNICK_EXIST = 12,
        ERR_GP_USER_BAD = 13,
        ERR_GP_IP_FULL = 14,
        ERR_GP_LOCK_SUCCESS = 15,
        ERR_GP_ACCOUNT_HAS_LOCK = 16,
        ERR_GP_UNLOCK_SUCCESS = 17,
        ERR_GP_NO_LOCK = 18,
        ERR_GP_CODE_DISMATCH = 19,
        ERR_GP_ACCOUNT_LOCKED = 20,
        ERR_GP_ERROR_DUOKAI = 21,
        ERR_GP_AREA_CANNOT_LOGON = 22,
        ERR_GP_PWD_EMPTY = 23,
        ERR_GP_USER_LOCKED_BY_PWD = 100,
        ERR_GP_PWD_ERR_WITH_CHANCE_CNT = 101,
        ERR_GP_TOO_MANY_USER_IN_ONE_COM = 102,
    }

    public enum EVENT_TYPE
    {
        BANK_MOENY_UPDATE = 10000,
        BANK_INFO_BACK = 10001,
        USER_INFO_UPDATE = 10002,
        GAME_STATION_SET = 10003,
        GAME_STATION_UPDATE = 10004,
        GAME_NOTE_AREA_UPDATE = 10005,
        GAME_TOATAL_NOTE_UPDATE = 10006,
        GAME_PLAYER_SECOND_PRIZE = 10007,
        GAME_SELECT_PRIZE = 10008,
    }

    /// <summary>
    /// STATE_MAX is 5, one above STATE_WAIT, so it can bound a check over states 0-4.
    /// </summary>
    public enum GAME_STATE
    {
        STATE_NONE = 0,
        STATE_NOTE = 1,
        STATE_OPENPRIZE = 2,
        STATE_ACCONT = 3,
        STATE_WAIT = 4,
        STATE_MAX = 5,
        /// <summary>
        /// STATE_FREE and STATE_ACCOUNT are second names for 1 and 3, so a switch can hold only one
        /// name of each pair as a case label, and ToString on 1 or 3 may return either name.
        /// </summary>
        STATE_FREE = STATE_NOTE,
        STATE_ACCOUNT = STATE_ACCONT,
    }

    public enum GameTaskTypes
    {
        _task_type_playtimes = 1,
        _task_type_win_times = 2,
        _task_type_special_card = 3,
        _task_type_nt_super = 4,
        _task_type_base_crazy = 5,
    }

    public enum LoggerType
    {
        LOG_CLIENT = 0,
        LOG_SERVICE = 1,
    }

    /// <summary>
    /// Main ids are not in numeric order, and some share a value: 150 is both IPC_FRAME_GAMEMASSAGE
    /// and MDM_GM_GAME_FRAME, 180 both IPC_MAIN_GAMEMASSAGE and MDM_GM_GAME_NOTIFY, and 101 both
    /// MDM_GR_USER_LIST and MDM_GP_LIST, so a switch can name only one of each pair.
    /// </summary>
    public enum MAIN_MSG_TYPE
    {
        IPC_MAIN_GAMEMASSAGE = 180,
        IPC_FRAME_GAMEMASSAGE = 150,
        MDM_CONNECT = 1,
        IPC_MAIN_QUEUE = 13,
        IPC_MAIN_USERINFO = 10,
        IPC_MAIN_GAMEBASEINFO = 8,
        IPC_MAIN_HEART = 7,
        IPC_MAIN_ACTIVE_CHONGZHI = 50331655,
        IPC_MAIN_LEVELMSG = 22,
        IPC_MAIN_BANK = 17,
        MDM_WEB_MAIN_ID = 300,
        MDM_GR_MONEY = 107,
        MDM_GP_MONEY = 16777218,
        MDM_GP_RANK = 117,
        MDM_GP_PROP = 140,
        MDM_GP_MAQ_MSG = 16777220,
        MDM_GR_SOCKET_CLOSE = 120,
        MDM_GP_LOGON = 100,
        MDM_GR_USER_ACTION = 102,
        MDM_GR_ROOM = 103,
        MDM_GM_GAME_FRAME = 150,
        MDM_GR_PROP = 160,
        MDM_GR_USER_LIST = 101,
        MDM_GP_USERREFLASH = 113,
        MDM_GM_GAME_NOTIFY = 180,
        MDM_GR_LEVEL = 16777224,
        MDM_GR_TASKDAILY = 118,
        MDM_GR_PAO_DIAN = 33554441,
        MDM_GR_PLAYMATE_MSG = 33554437,
        MDM_GR_VIP = 16777225,
        MDM_GP_LIST = 101,
        MDM_GP_PLAYER_2_GM = 121,
    }

    public enum PRIZE_SPECIAL_TYPE
    {
        CARD_SPECIAL_PRIZE = 0,
        CARD_SPECIAL_AIRPLANE = 1,
        CARD_SPECIAL_DOUBLE = 2,
        CARD_SPECIAL_BOMB = 3,
        CARD_SPECIAL_MAX = 4,
    }

    public enum PutInMoneyStatusResults
    {
        ASS_GR_CHECKIN_ERROR = 1,
        ASS_GR_CHECKIN_SUCCESS = 2,
        ASS_GR_CHECKIN_ERROR_PLAYING = 3,
    }

    public enum PutOutMoneyStatusResults
    {
        ASS_GR_CHECKOUT_ERROR = 1,
        ASS_GR_CHECKOUT_SUCCESS = 2,
        ASS_GR_PASSWORD_ERROR = 4,
        ASS_GR_BANK_ACCOUT_LOCKED = 10,
        ASS_GR_BANK_ERR_IN_GAME = 11,
        ASS_GR_BANK_NOT_MONEY = 12,
    }

    public enum QuickRegistResultStatus
    {
        ASS_ERR_SUCCESS = 0,
        ASS_ERR_REG_WRONG_USER_NAME = 1,
        ASS_ERR_REG_NAME_IS_NULL = 2,
        ASS_ERR_REG_PWD_IS_NULL = 3,
        ASS_ERR_REG_WRONG_NICK_NAME = 8,
        ASS_ERR_IP_LIMIT_COUNT_FULL = 12,
        ASS_ERR_NOT_EXTERNSION = 11,
        ASS_ERR_ID_CARD_IS_USERD = 10,
        ASS_ERR_EMAIL_HAVE_USED = 6,
        ASS_ERR_RECOMMERDER_NOT_EXIST = 7,
        ASS_ERR_USER_NAME_EXIST = 9,
    }

    public enum RRP_TYPE
    {
        RRP_RANKER = 0,
        RRP_PEACE = 1,
        RRP_PLAYER = 2,
        RRP_MAX = 3,
    }

    public enum TASKDAILY_CUR_TASK_CODE
    {
        /// <summary>
        /// The same names carry different numbers in TASKDAILY_UPDATE_CODE below: NOTASK is 2 here
        /// but 1 there, and NOGET is 1 here but 3 there. A value from one enum therefore cannot be
        /// cast to the other.
        /// </summary>
        ASS_RES_TASKDAILY_CUR_TASK_CODE_ERROR = -1,
        ASS_RES_TASKDAILY_CUR_TASK_CODE_SUCC = 0,
        ASS_RES_TASKDAILY_CUR_TASK_CODE_NOGET = 1,
        ASS_RES_TASKDAILY_CUR_TASK_CODE_NOTASK = 2,
        ASS_RES_TASKDAILY_CUR_TASK_CODE_WAITAWARD = 3,
        ASS_RES_TASKDAILY_CUR_TASK_CODE_ALLCOMP = 4,
    }

    public enum TASKDAILY_UPDATE_CODE
    {
        ASS_RES_TASKDAILY_UPDATE_CODE_SUCC = 0,
        ASS_RES_TASKDAILY_UPDATE_CODE_NOTASK = 1,
        ASS_RES_TASKDAILY_UPDATE_CODE_NOTCUR = 2,
        ASS_RES_TASKDAILY_UPDATE_CODE_NOGET = 3,
        ASS_RES_TASKDAILY_UPDATE_CODE_WAITAWARD = 4,
    }

    public enum ASS_GAME_MSG_TYPE
    {
        ASS_PLAYER_NOTE = 56,
        ASS_PLAYER_CONTINUE_NOTE = 57,
        ASS_PLAYER_CANCEL_NOTE = 59,
        ASS_SECOND_PRIZE = 62,
    }

    /// <summary>
    /// The first twelve members take 0-11, and CARD_MAX is 12, their count. The four CAR_ members
    /// then reuse 0-3, so CAR_BUSI and CARD_BENZ_3 are both 2, and ToString on 2 may give either
    /// name.
    /// </summary>
    public enum CAR_TYPE
    {
        CARD_BENZ_1 = 0,
        CARD_BENZ_2 = 1,
        CARD_BENZ_3 = 2,
        CARD_TREASURE_1 = 3,
        CARD_TREASURE_2 = 4,
        CARD_TREASURE_3 = 5,
        CARD_AUDI_1 = 6,
        CARD_AUDI_2 = 7,
        CARD_AUDI_3 = 8,
        CARD_VOLKSWAGEN_1 = 9,
        CARD_VOLKSWAGEN_2 = 10,
        CARD_VOLKSWAGEN_3 = 11,
        CARD_MAX = 12,
        CAR_BABICHARIDAI = 0,
        CAR_BMW_X8 = 1,
        CAR_BUSI = 2,
        CAR_JAGUAR = 3,
    }

    /// <summary>
    /// Declaration order is not numeric order, since USER_WATCH_SIT = 6 comes before
    /// USER_DESK_AGREE = 5, and the last two values jump to 20 and 21.
    /// </summary>
    public enum USER_STATE
    {
        USER_NO_STATE = 0,
        USER_LOOK_STATE = 1,
        USER_SITTING = 2,
        USER_ARGEE = 3,
        USER_WATCH_GAME = 4,
        USER_WATCH_SIT = 6,
        USER_DESK_AGREE = 5,
        USER_CUT_GAME = 20,
        USER_PLAY_GAME = 21,
    }
}
