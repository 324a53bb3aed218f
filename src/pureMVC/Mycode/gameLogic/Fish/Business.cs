/*
 * The uint assistant IDs are sent through GameBase's SendGameData overload that takes a uint
 * assistant ID.
 */
namespace Game_Fish
{
    /// <summary>
    /// 捕鱼游戏消息的主ID
    /// </summary>
    public enum Business
    {
        BusinessMain = 180,
    }

    /// <summary>
    /// 子弹打中鱼时发给服务器的辅助ID：自己的子弹、替服务器算机器人的子弹
    /// </summary>
    public enum SubGameId : uint
    {
        SUB_C_HIT_FISH = 0x10000002,
        SUB_C_ROBOT_HIT_FISH = 0x10000014,
    }
}
