//玩家反馈建议，Z 服务器 121/8
public struct C_USER_SUGGESTION
{
    [MyTypeAttribute(50)]
    public byte[] szTitle;              // 标题
    [MyTypeAttribute(201)]
    public byte[] szUserSuggestion;     // 建议内容(最多 200 字节)

    /// <summary>
    /// The argument is ignored. It only provides a struct constructor that allocates both
    /// fixed-length buffers.
    /// </summary>
    public C_USER_SUGGESTION(int a)
    {
        szTitle = new byte[50];
        szUserSuggestion = new byte[201];
    }
};
