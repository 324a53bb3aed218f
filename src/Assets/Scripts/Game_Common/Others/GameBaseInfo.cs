/*
 * Holds one room's settings: player count, entry requirements, room and game names, chat
 * permission, contest type, money fields and task rewards. The byte-array fields have the lengths
 * declared by their MyType attributes.
 */
using Game_Common;

namespace Game_40000106
{
    public struct SGameBaseInfo
    {
        /// <summary>
        /// 游戏房间内玩家数量
        /// </summary>
        public int iDeskPeople;

        public int iLessExperience;     //进入房间所需的最低经验

        public int iPower;              //进入此游戏所需权限

        public int lRoomRule;

        public int iGameNameID;     //游戏ID

        public int iRoomLevel;          //房间等级

        [MyType(122)]
        public byte[] szGameRoomName;   //游戏房间名

        [MyType(122)]
        public byte[] szGameName;       //游戏名

        public byte bCanTalk;           //是否可以在游戏里聊天

        public int iContestType;        //比赛类型（积分/金币）

        [MyType(600)]
        public byte[] money;            //金额

        [MyType(600)]
        public byte[] virtualMoney;     //代币

        public uint uTaskAwardType;     //给用户完成任务增加的物品类型

        public uint uTaskAwardUnit;     //给用户完成任务增加的物品数量
        public int iShowRoomTab;

        /// <summary>
        /// Use this constructor rather than the default one so that all four arrays exist with
        /// their declared lengths of 122, 122, 600 and 600; the int argument is ignored.
        /// </summary>
        public SGameBaseInfo(int a) : this()
        {
            szGameRoomName = new byte[122];
            szGameName = new byte[122];
            money = new byte[600];
            virtualMoney = new byte[600];
        }
    }
}
