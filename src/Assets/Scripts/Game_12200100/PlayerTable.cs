/// <summary>
/// 一个座位上的玩家：性别、昵称、座位号
/// </summary>
public class PlayerTable
{
    public bool bBoy;
    public string iNick;
    public int Index;
}
