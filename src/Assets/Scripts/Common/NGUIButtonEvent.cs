/// <summary>
/// 按钮事件(提示框的确认回调等)
/// </summary>
public class NGUIButtonEvent
{
    public delegate void ButtonEvent();
}
