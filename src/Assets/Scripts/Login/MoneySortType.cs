//房间列表的排序方式(MSG_GP_SR_GetRoomStruct.uSortID)
public enum MoneySortType
{
    /// <summary>
    /// Only member; its value 0 is also the enum's default value.
    /// </summary>
    MONEY_SORT_ASCEND = 0,              // 按入场游戏币升序
}
