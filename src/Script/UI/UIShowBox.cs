using UnityEngine;

/// <summary>
/// 对话框：消息、确认按钮和取消按钮；确认执行回调后关闭
/// </summary>
public class UIShowBox : MonoBehaviour
{
    public UILabel UILbl_Msg;
    public UIButton UIBtn_Confirm;
    public UIButton UIBtn_Cancel;

    private NGUIButtonEvent.ButtonEvent ConfirmEvent;

    /// <summary>
    /// isOnlyConfirm 只显示确认按钮；后两个开关是预制体的其他设置，脚本中没有用到
    /// </summary>
    public void ShowBoxMsg(string msg, NGUIButtonEvent.ButtonEvent confirmEvent, bool isOnlyConfirm, bool option1, bool option2)
    {
        gameObject.SetActive(true);
        UILbl_Msg.text = msg;
        ConfirmEvent = confirmEvent;
        UIBtn_Cancel.gameObject.SetActive(!isOnlyConfirm);
        EventDelegate.Set(UIBtn_Confirm.onClick, OnBtnConfirmPress);
        EventDelegate.Set(UIBtn_Cancel.onClick, OnBtnClosePress);
    }

    private void OnBtnConfirmPress()
    {
        OnBtnClosePress();
        if (ConfirmEvent != null)
        {
            ConfirmEvent();
        }
    }

    public void OnBtnClosePress()
    {
        Destroy(gameObject);
    }
}
