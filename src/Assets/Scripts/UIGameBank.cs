/*
 * Registration happens in Awake, before any Start of this object runs.
 */
namespace Game_12101100
{
    /// <summary>
    /// 游戏中的银行(预制体 Game_Bank)：大厅的银行窗口，登记为房间的游戏银行(NetWServer.UI_GameBank)，金币变化时刷新
    /// </summary>
    public class UIGameBank : UIBank
    {
        void Awake()
        {
            NetWServer.Instance.UI_GameBank = this;
        }
    }
}
