/*
 * Handles recharge by prepaid card: it checks the typed account, its confirmation, the card number
 * and the password, then sends them in one GET request. Start prefills both account fields with
 * the logged-in login ID, wires the buttons and registers the screen with HallManager. OnClickOk
 * stops at the first failed check and shows a note; only when every check passes does
 * SendRequiredCardPay run, reporting the server's result. Closing reactivates the Hall_ZF panel
 * and destroys this screen.
 */
using UnityEngine;
using System.Collections;
using Britetro.ServiceSDK.Data;
using Britetro.ServiceSDK.Common;
using LitJson;

/// <summary>
/// 点卡界面
/// </summary>
public class UICardPay : MonoBehaviour
{
    public UILabel UILb_MyMoney;
    public UILabel UILb_InputUser;

    public UIInput Input_ID;
    public UIInput Input_ReID;
    public UIInput Input_CardID;
    public UIInput Input_CardPW;

    public UIButton UIBtn_Close;
    public UIButton UIBtn_OK;
    public UIButton UIBtn_Cancel;


	// Use this for initialization
	void Start ()
    {
        UpdateMyMoney();
        EventDelegate.Set(UIBtn_Close.onClick, OnClickClose);
        // Cancel and Close share the same handler, so both return to the Hall_ZF panel.
        EventDelegate.Set(UIBtn_Cancel.onClick, OnClickClose);
        EventDelegate.Set(UIBtn_OK.onClick, OnClickOk);

        HallManager.Instance.UI_CardPay = this;

        // Both fields start with the logged-in login ID, so the match check passes unless the user
        // edits one of them.
        Input_ID.value = CommonBase._MyUserInfo.szLoginID;
        Input_ReID.value = CommonBase._MyUserInfo.szLoginID;
	}

    /// <summary>
    /// 更新我的游戏币
    /// </summary>
    public void UpdateMyMoney()
    {
        UILb_MyMoney.text = CommonBase._MyUserInfo.iMoney.ToString();
    }

    void OnClickClose()
    {
        GameObject obj = HallManager.Instance.Parent_SecondUI.FindChild("Hall_ZF").gameObject;
        obj.SetActive(true);

        Destroy(gameObject);
    }

    void OnClickOk()
    {
        // The account and card number are trimmed; the password is taken exactly as typed.
        string userID = Input_ID.value.Trim();
        string reUserID = Input_ReID.value.Trim();
        string cardID = Input_CardID.value.Trim();
        string cardPW = Input_CardPW.value;
        if(string.IsNullOrEmpty(userID))
        {
            Loading.Instance.ShowNoteMsg("请输入帐号");
            return;
        }
        if (string.IsNullOrEmpty(reUserID))
        {
            Loading.Instance.ShowNoteMsg("请输入确认帐号");
            return;
        }
        // string.Equals is ordinal and case-sensitive, so "Abc" and "abc" are rejected as a
        // mismatch.
        if(!userID.Equals(reUserID))
        {
            Loading.Instance.ShowNoteMsg("两次输入的帐号不一致");
            return;
        }
        if (string.IsNullOrEmpty(cardID))
        {
            Loading.Instance.ShowNoteMsg("请输入充值卡帐号");
            return;
        }
        if (string.IsNullOrEmpty(cardPW))
        {
            Loading.Instance.ShowNoteMsg("请输入充值卡密码");
            return;
        }

        // Sends the typed account rather than the logged-in user's ID, so the card is credited to
        // whatever account passed the match check.
        StartCoroutine(SendRequiredCardPay(userID, cardID, cardPW, ConfigInfo.AreaID.ToString()));
    }

    /// <summary>
    /// 发送请求点卡支付
    /// </summary>
    IEnumerator SendRequiredCardPay(string userName, string cardNo, string cardPwd, string areaId)
    {
        System.Collections.Generic.List<Parameter> param = new System.Collections.Generic.List<Parameter>();
        param.Add(new Parameter("userName", userName));
        param.Add(new Parameter("cardNo", cardNo));
        param.Add(new Parameter("cardPwd", cardPwd));
        param.Add(new Parameter("areaId", areaId));
        // exchange is always sent as "1".
        param.Add(new Parameter("exchange", "1"));

        string webUrl = ConfigInfo.WEB_SERVICE_URL + "/CardPay.britetro?" + ParameterUtils.GetParamesQuery(param);
        // The log shows only the endpoint without the query, so the card number and password are
        // not written to the log.
        Debug.Log("点卡充值 webUrl:" + ConfigInfo.WEB_SERVICE_URL + "/CardPay.britetro");

        Loading.Instance.ShowLoadingMsg("正在请求点卡充值", "支付超时,请确认您的网络是否畅通");
        // All spaces are removed from the built URL, including any inside the typed values.
        webUrl = webUrl.Replace(" ", string.Empty);
        WWW www = new WWW(webUrl);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Loading.Instance.ShowNoteMsg("请求点卡充值失败！");
        }
        else
        {
            string dataStr = www.text;
            JsonData jd = JsonMapper.ToObject(dataStr);
            string code = jd["code"].ToString();
            string msg = jd["msg"].ToString();
            Debug.Log("  @@@@@@@@@ dataStr:" + dataStr + "code == " + code + "  list==");
            if (code.Equals("1000"))
            {
                Loading.Instance.ShowNoteMsg("点卡充值成功！");
            }
            else
            {
                Loading.Instance.ShowNoteMsg("请求点卡充值错误:" + msg);
            }
        }
        // Runs after every branch, so the loading message is hidden once the result note has been
        // shown.
        Loading.Instance.HideLoadingMsg();
    }

  

    // Update is called once per frame
    void Update ()
    {
	
	}
}
