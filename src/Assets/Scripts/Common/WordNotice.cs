/// <summary>
/// 文字公告
/// </summary>
public class WordNotice
{
    public int ID;                      // 公告 ID(News_Detailed 的 nId)
    public string Title;                // 标题
    public string Date;                 // 日期
}
