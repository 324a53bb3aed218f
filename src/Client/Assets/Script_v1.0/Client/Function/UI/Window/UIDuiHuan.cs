/*
 * Exchanges a typed amount of YuanBao. The input is held to digits as it is typed. Confirm checks
 * the amount against the user's iTreasure, shows a loading message and sends a MSG_BuyFuiGuiDou
 * request through the Z server socket. The pay button opens the configured pay page, and close
 * destroys the window.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class UIDuiHuan : MonoBehaviour
{
    public UIInput UIInput_YuanBao;

    public UIButton UIBtn_Pay;

    public UIButton UIBtn_Confirm;
    public UIButton UIBtn_Close;
    private string OldYuanBao = string.Empty;

    private void Start()
    {
        EventDelegate.Set(UIBtn_Pay.onClick, OnBtnPay);
        EventDelegate.Set(UIBtn_Confirm.onClick, OnBtnConfirm);
        EventDelegate.Set(UIBtn_Close.onClick, OnBtnClose);
        EventDelegate.Set(UIInput_YuanBao.onChange, OnInputYuanBaoChange);
        
    }

    private void OnBtnConfirm()
    {
        string yuanbaoStr = UIInput_YuanBao.value.Trim();
        int yuanbaoCount = 0;

        // Text that does not parse as an int is rejected, including values too large for int, and
        // so are zero and negatives.
        if (!int.TryParse(yuanbaoStr, out yuanbaoCount) || yuanbaoCount <= 0)
        {
            Loading.Instance.ShowNoteMsg("请输入正确的元宝数量！");
            return;
        }

        if (CommonBase._MyUserInfo.iTreasure < yuanbaoCount)
        {
            Loading.Instance.ShowNoteMsg("您输入的元宝数量已经超过了身上的元宝数量！");
            return;
        }

        Loading.Instance.ShowLoadingMsg("正在兑换", "操作超时！");
        MSG_BuyFuiGuiDou buy;
        buy = new MSG_BuyFuiGuiDou();
        buy.iUserID = CommonBase._MyUserInfo.uiUserID;
        buy.iTreasure = yuanbaoCount;
        NetZServer.Instance.ZServerSocket.SendData(buy, 16777235, 1);
    }

    private void OnInputYuanBaoChange()
    {
        // A change that is not all digits is rolled back to OldYuanBao, the last accepted value.
        // Clearing the field resets OldYuanBao to empty.
        if (!string.IsNullOrEmpty(UIInput_YuanBao.value))
        {
            if (RegexName(UIInput_YuanBao.value))
            {
                OldYuanBao = UIInput_YuanBao.value;
            }
            else
            {
                UIInput_YuanBao.value = OldYuanBao;
            }
        }
        else
        {
            OldYuanBao = string.Empty;
            UIInput_YuanBao.value = OldYuanBao;
        }
    }

    public bool RegexName(string str)
    {
        return Regex.IsMatch(str, "^[0-9]+$");
    }

    private void OnBtnPay()
    {
        CommonManager.OpenMemberWebUrl(ConfigInfo.URL_PAY);
    }

    private void OnBtnClose()
    {
        Loading.Instance.DestroyGameObject(gameObject);
    }
}
