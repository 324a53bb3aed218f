namespace Game_40000106
{
    /// <summary>
    /// 客户端发给游戏服务端的辅助ID
    /// </summary>
    public enum GameServerMsgID
    {
        enSubID_C_Shoot = 0x10000001,       //开炮
        enSubID_C_GameEnd = 0x10000003,     //结算，获得捕鱼记录
        enSubID_C_LockFish = 0x10000009,    //锁定鱼
    }
}
