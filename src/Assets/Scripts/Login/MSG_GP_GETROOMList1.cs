//请求一个游戏的房间列表，Z 服务器 101/ASS_GP_LIST_GET_ROOM(回复 101/3: MSG_GP_SR_GetRoomStruct + ComRoomInfo[])
public struct MSG_GP_GETROOMList1
{
    public MSG_GP_SR_GetRoomStruct sItem;

    public MSG_GP_GETROOMList1(int a)
    {
        sItem = new MSG_GP_SR_GetRoomStruct();
    }
};
