/*
 * Plain data records for a table game where notes are placed on areas and a prize is opened. The
 * records are a GameState enum, snapshots of the desk for each state, state updates, and note,
 * prize and login messages. The structs hold fields only, with no behaviour. The snapshot structs
 * start with the nine fields of GameStation_Head. The Account, Note and OpenPrize snapshots then
 * add the same note, record and handsel fields, and many arrays share the MyType argument 12.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using Game_12101100;
using Assets.Script.Common;

namespace Game_11000800
{
    public struct GameBeginStruct
    {
        public byte iBeenPlayGame;
        public int iLimitNote;
        public int iRandomTaskIndex;
        public int MaxSearchDepth;
        public int iThinkForAnswer;
        public int iGameTime;
    }

    /// <summary>
    /// The values run from 0 to 5 in declaration order, and STATE_MAX is the last, one past
    /// STATE_WAIT.
    /// </summary>
    public enum GameState
    {
        STATE_NONE = 0,
        STATE_NOTE = 1,
        STATE_OPENPRIZE = 2,
        STATE_ACCONT = 3,
        STATE_WAIT = 4,
        STATE_MAX = 5,
    }

    /// <summary>
    /// This struct has the same fields as GameStateData_Note. It also matches
    /// GameStateData_OpenPrize, except that OpenPrize ends with mSpecialPrize.
    /// </summary>
    public struct GameStateData_Account
    {
        [MyType(5)]
        public int[] iCanSelectNotes;
        [MyType(12)]
        public byte[] iNotePoint;
        public int iWinLose;
        public uint bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;
        [MyType(12)]
        public int[] SelfAreaNotes;
        public int SelfTotalNotes;
        [MyType(12)]
        public int[] AreaNotes;
        public int TotalNotes;
        [MyType(12)]
        public int[] PreNote;
        public int PreTotalNote;
        public int PrePrizeIndex;
        [MyType(18)]
        public byte[] mRecordData;
        public int mCurRecordIndex;
        public byte mConrolPrize;
        public int mNoteLimit;
        [MyType(20)]
        public int[] mHandselData;
        public int mHandselCount;
        public int mLastHandsel;
    }

    /// <summary>
    /// Any edit to the fields here must also be made in the Account and OpenPrize snapshots, or the
    /// three will no longer match field for field.
    /// </summary>
    public struct GameStateData_Note
    {
        [MyType(5)]
        public int[] iCanSelectNotes;
        [MyType(12)]
        public byte[] iNotePoint;
        public int iWinLose;
        public uint bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;
        [MyType(12)]
        public int[] SelfAreaNotes;
        public int SelfTotalNotes;
        [MyType(12)]
        public int[] AreaNotes;
        public int TotalNotes;
        [MyType(12)]
        public int[] PreNote;
        public int PreTotalNote;
        public int PrePrizeIndex;
        [MyType(18)]
        public byte[] mRecordData;
        public int mCurRecordIndex;
        public byte mConrolPrize;
        public int mNoteLimit;
        [MyType(20)]
        public int[] mHandselData;
        public int mHandselCount;
        public int mLastHandsel;
    }

    public struct GameStateData_OpenPrize
    {
        [MyType(5)]
        public int[] iCanSelectNotes;
        [MyType(12)]
        public byte[] iNotePoint;
        public int iWinLose;
        public uint bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;
        [MyType(12)]
        public int[] SelfAreaNotes;
        public int SelfTotalNotes;
        [MyType(12)]
        public int[] AreaNotes;
        public int TotalNotes;
        [MyType(12)]
        public int[] PreNote;
        public int PreTotalNote;
        public int PrePrizeIndex;
        [MyType(18)]
        public byte[] mRecordData;
        public int mCurRecordIndex;
        public byte mConrolPrize;
        public int mNoteLimit;
        [MyType(20)]
        public int[] mHandselData;
        public int mHandselCount;
        public int mLastHandsel;
        /// <summary>
        /// This is the only field OpenPrize has beyond the Account and Note snapshots.
        /// </summary>
        public byte mSpecialPrize;
    }

    /// <summary>
    /// This struct carries only the head fields, the same as GameStation_Head, with no note, record
    /// or handsel data.
    /// </summary>
    public struct GameStateData_Wait
    {
        [MyType(5)]
        public int[] iCanSelectNotes;
        [MyType(12)]
        public byte[] iNotePoint;
        public int iWinLose;
        public uint bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;
    }

    /// <summary>
    /// iState is a uint while GameState is an int-backed enum, so comparing the two needs a cast.
    /// </summary>
    public struct GameStateUpdate
    {
        public uint iState;
        public int Tick;
    }

    /// <summary>
    /// This update begins with the same two fields as GameStateUpdate. Some of its names differ
    /// from the snapshot fields while their MyType arguments match: BasePoint against iNotePoint,
    /// RecordData against mRecordData, and mControlPrize against mConrolPrize.
    /// </summary>
    public struct GameStateUpdate_Note
    {
        public uint iState;
        public int Tick;
        [MyType(12)]
        public byte[] BasePoint;
        [MyType(18)]
        public byte[] RecordData;
        public int mCurRecord;
        public byte mControlPrize;
        public int mNoteLimit;
        [MyType(20)]
        public int[] mHandselData;
        public int mHandselCount;
        public int mLastHandsel;
    }

    /// <summary>
    /// PrizeIndex carries the MyType 2 argument next to a single StartIndex. The first and second
    /// win/lose amounts are kept in separate fields.
    /// </summary>
    public struct GameStateUpdate_OpenPrize
    {
        public uint iState;
        public int Tick;
        [MyType(2)]
        public int[] PrizeIndex;
        public int StartIndex;
        public int WinLoseMoney;
        public int SecondWinLoseMoney;
        public int mCaiJinPoint;
        public int mHandselMoney;
    }

    public struct GameStation_Head
    {
        [MyType(5)]
        public int[] iCanSelectNotes;
        [MyType(12)]
        public byte[] iNotePoint;
        public int iWinLose;
        public uint bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public int iLeftTick;
        public int iTick;
    }

    /// <summary>
    /// AreaIndex here is an int array tagged 12, while KeyNoteMoneytag.KeyDown is a byte array with
    /// the same tag. nDeskStation is an int in this struct but a byte in SecondPrizeData and
    /// Suppertag, so moving values between them needs a cast.
    /// </summary>
    public struct KeyNoteMoneyResulttag
    {
        [MyType(12)]
        public int[] AreaIndex;
        public int NoteMoney;
        public int nDeskStation;
    }

    public struct KeyNoteMoneytag
    {
        [MyType(12)]
        public byte[] KeyDown;
        public int NoteKind;
        public int nDeskStation;
    }

    public struct MSG_GR_R_LogonResult
    {
        public int dwGamePower;
        public int dwMasterPower;
        public int dwRoomRule;
        public int uLessPoint;
        public UserInfoStruct pUserInfoStruct;
        public int nVirtualUser;
        public int nPresentCoinNum;
        public uint uTaskAwardType;
        public uint uTaskAwardUnit;
    }

    /// <summary>
    /// This struct holds one AreaIndex as a plain int, where KeyNoteMoneyResulttag holds an array.
    /// </summary>
    public struct NoteMoneyData
    {
        public int nDeskStation;
        public int AreaIndex;
        public int NoteKind;
        public int NoteMoney;
    }

    /// <summary>
    /// The two fields repeat PreNote and PreTotalNote from the snapshot structs.
    /// </summary>
    public struct PreNoteDatatag
    {
        [MyType(12)]
        public int[] PreNote;
        public int PreTotalNote;
    }

    public struct SecondPrizeData
    {
        public byte nDeskStation;
        public int mPrize;
        public int WinLoseMoney;
    }

    /// <summary>
    /// The two fields repeat SelfAreaNotes and SelfTotalNotes from the snapshot structs.
    /// </summary>
    public struct SelfNoteDatatag
    {
        [MyType(12)]
        public int[] SelfAreaNotes;
        public int SelfTotalNotes;
    }

    public struct SoundNoticeStruct
    {
        public int DestObject;
        public int SoundId;
        public int iLoop;
    }

    public struct Suppertag
    {
        public byte nDeskStation;
        public byte Prize;
        public byte State;
    }

    public struct TreeItem
    {
        public float Position;
    }

    public struct UserArgeeGame
    {
        public byte iPlayCount;
        public byte iCardCount;
    }

    public struct UserNoteInfotag
    {
        public int mUserCount;
    }
}
