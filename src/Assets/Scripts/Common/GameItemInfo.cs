/// <summary>
/// 大厅游戏列表的一项(HallManager.GameItemInfoList)
/// </summary>
public struct GameItemInfo
{
    public uint GameID;                 // 游戏 ID
    public string GameName;             // 游戏名称
    public string GameVersion;          // 版本(下载 apk 的文件名 GameID_GameVersion.apk)
    public string PackageName;          // 独立 apk 的包名
}
