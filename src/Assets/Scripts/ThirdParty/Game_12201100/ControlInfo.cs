namespace Game_12201100
{
    /// <summary>
    /// 超级用户的控制信息(SupperTag.Control)，客户端不读取其中的字段
    /// </summary>
    public struct ControlInfo
    {
    }
}
