/// <summary>
/// 玩家资料(大厅头像栏 UIUserInfo.ShowInfo 显示的部分)，SUserBaseInfo 由它派生
/// </summary>
public class SUserDetailInfo
{
    public string szNickName;           // 昵称
    public bool bBoy;                   // 性别 true 男
    public int iMoney;                  // 身上的游戏币(富贵豆)
    public int iBank;                   // 银行的游戏币
    public int iTreasure;               // 元宝
    public int iTotalGiveMoney;         // 赠币总数
}
