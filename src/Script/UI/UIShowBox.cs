/*
 * Each ShowBoxMsg call fills the label, shows or hides the cancel button and rewires both buttons,
 * storing the callback in ConfirmEvent for the confirm handler to read on click.
 */
using UnityEngine;

/// <summary>
/// 对话框：消息、确认按钮和取消按钮；确认时先关闭再执行回调。关闭只是隐藏，回调中再显示的对话框用同一个对象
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
        // Set replaces a button's earlier handlers, so calling this again does not stack clicks.
        EventDelegate.Set(UIBtn_Confirm.onClick, OnBtnConfirmPress);
        EventDelegate.Set(UIBtn_Cancel.onClick, OnBtnClosePress);
    }

    private void OnBtnConfirmPress()
    {
        // If the order were swapped, a box shown again from the callback would be hidden at once.
        OnBtnClosePress();
        if (ConfirmEvent != null)
        {
            ConfirmEvent();
        }
    }

    public void OnBtnClosePress()
    {
        gameObject.SetActive(false);
    }
}
