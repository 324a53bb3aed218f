/// <summary>
/// 一个播放中的声音
/// </summary>
public class AudioObject
{
}
