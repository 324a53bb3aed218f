/// <summary>
/// 等待框的超时时间(秒)
/// </summary>
public enum LoadingTime
{
    LOADING_TIME_9 = 9,                 // 9 秒
}
