/// <summary>
/// 大厅游戏列表中的一个游戏(UIGame.GameInfoList，UIGameItem.GameInfo)
/// </summary>
public class GameInfo
{
    public int SortIndex;               // 在列表中的序号
    public GameItemInfo GameStruct;     // 游戏信息
}
