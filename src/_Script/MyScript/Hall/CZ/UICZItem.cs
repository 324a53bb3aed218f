/*
 * Turns a click on one recharge denomination into a server order for whichever pay way is
 * currently selected, then passes the returned order data to the native bridge. OnClickPay reads
 * the shared PayConfigInfo.SelectPayWay and starts one coroutine. The three web-order coroutines
 * send the user ID, this item's ID and a payType to the same create-order endpoint, parse a JSON
 * reply with code, msg and data, and on code "1000" hand the payload to JavaManager. The Alipay
 * and bank-card paths store the order number in PayConfigInfo.Current_orderId and set
 * PayConfigInfo.isChange2Pay. When the app regains focus with that flag set, OnApplicationFocus
 * clears it and SendRequiredQueryOrder checks that order.
 */
using UnityEngine;
using System.Collections;
using Britetro.ServiceSDK.Data;
using Britetro.ServiceSDK.Common;
using LitJson;
using System;
using System.Collections.Generic;

public class UICZItem : MonoBehaviour
{
    /// <summary>
    /// Assigned by UICZList when the row is built, and sent as mId by the web order paths.
    /// </summary>
    public int ID;//面额ID
    public UIButton UIBtn_OnPay;
    /// <summary>
    /// Kept out of Unity serialization and set at runtime only by the App Store list builder, so it
    /// stays null for rows built for the other pay ways.
    /// </summary>
    [NonSerialized]
    public PayMoneyValueInfo ValueItemInfo;

    // Use this for initialization
    void Start()
    {
        if (UIBtn_OnPay != null)
        {
            // EventDelegate.Set replaces any handlers already on onClick, so a click starts only
            // OnClickPay.
            EventDelegate.Set(UIBtn_OnPay.onClick, OnClickPay);
        }
    }

    void OnClickPay()
    {
        // The pay way is read at click time, not when the row was built; a value with no case does
        // nothing.
        switch ( PayConfigInfo.SelectPayWay)
        {
            case PAYBYWAY.ALIPAY:
                StartCoroutine(SendRequiredCreateOrderByAlipay());
                break;
            case PAYBYWAY.WEIXIN:
                StartCoroutine(SendRequiredCreateOrderByWX());
                break;
            case PAYBYWAY.YeePay:
                StartCoroutine(SG_SendRequiredCreateOrderByBankUnion());
                break;
            case PAYBYWAY.APPSTOREPAY:
                StartCoroutine(SendApplePay());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 发送请求创建商城充值订单-银联
    /// </summary>
    IEnumerator SG_SendRequiredCreateOrderByBankUnion()
    {
        List<Parameter> param = new List<Parameter>();
        // The query carries the user, the denomination ID, a fixed pId of "1" and the payType that
        // selects the payment channel.
        param.Add(new Parameter("uId", CommonBase._MyUserInfo.uiUserID.ToString()));
        param.Add(new Parameter("mId", ID.ToString()));
        param.Add(new Parameter("pId", "1"));
        param.Add(new Parameter("payType", "11"));  //11代表银联支付
        string webUrl = ConfigInfo.WEB_SERVICE_URL + "/SGWechatPay_CreateOrder.britetro?" + ParameterUtils.GetParamesQuery(param);
        Debug.Log("发送请求下单 " + webUrl);

        Loading.Instance.ShowLoadingMsg("正在请求下单", "下单超时");
        // Spaces are stripped from the whole built URL, so any space inside a parameter value is
        // removed as well.
        webUrl = webUrl.Replace(" ", string.Empty);
        WWW www = new WWW(webUrl);
        // Waits for the request to finish; the loading message is then hidden whether the request
        // succeeded or not.
        yield return www;
        Loading.Instance.HideLoadingMsg();

        // Only transport errors land here; a server-side refusal arrives as normal text and is
        // handled by the code check below.
        if (!string.IsNullOrEmpty(www.error))
        {
            Loading.Instance.ShowNoteMsg("请求下单失败！");
        }
        else
        {
            string dataStr = www.text;
            // The reply is expected to be a JSON object with code, msg and data keys.
            JsonData jd = JsonMapper.ToObject(dataStr);
            string code = jd["code"].ToString();
            string msg = jd["msg"].ToString();
            Debug.Log("  @@@@@@@@@ dataStr:" + dataStr);
            if(code.Equals("1000"))
            {
                // data is expected as "orderId|orderInfo", e.g. "A1|xyz" stores order A1 and
                // passes "xyz" to the bridge; any fields after the second are ignored, and a reply
                // without '|' has no data[1] to read.
                string[] data = jd["data"].ToString().Split('|');
                PayConfigInfo.Current_orderId = data[0];
                string orderInfo = data[1];
                // Setting the flag makes OnApplicationFocus query this order once the user comes
                // back from the payment app.
                PayConfigInfo.isChange2Pay = true;
                JavaManager.Instance.PayByBankUnion(orderInfo);
            }
            else
            {
                Loading.Instance.ShowNoteMsg("发送请求下单错误:" + msg);
            }
        }
    }

    /// <summary>
    /// 发送请求创建商城充值订单-Alipay
    /// </summary>
    IEnumerator SendRequiredCreateOrderByAlipay()
    {
        List<Parameter> param = new List<Parameter>();
        param.Add(new Parameter("uId", CommonBase._MyUserInfo.uiUserID.ToString()));
        param.Add(new Parameter("mId", ID.ToString()));
        param.Add(new Parameter("pId", "1"));
        //2 为alipay支付，3 为微信支付
        param.Add(new Parameter("payType", "2"));
        string webUrl = ConfigInfo.WEB_SERVICE_URL + "/SGWechatPay_CreateOrder.britetro?" + ParameterUtils.GetParamesQuery(param);
        Debug.Log("发送请求下单 " + webUrl);

        Loading.Instance.ShowLoadingMsg("正在请求下单", "下单超时");
        webUrl = webUrl.Replace(" ", string.Empty);
        WWW www = new WWW(webUrl);
        yield return www;
        Loading.Instance.HideLoadingMsg();

        if (!string.IsNullOrEmpty(www.error))
        {
            Loading.Instance.ShowNoteMsg("请求下单失败！");
        }
        else
        {
            string dataStr = www.text;   //数据格式1000//xxx
            // Every "//" is removed from the whole body before parsing, including any inside
            // values such as URLs.
            dataStr = dataStr.Replace("//", string.Empty);
            JsonData jd = JsonMapper.ToObject(dataStr);
            string code = jd["code"].ToString();
            string msg = jd["msg"].ToString();
            Debug.Log("  @@@@@@@@@ dataStr:" + dataStr + "code == " + code);
            if (code.Equals("1000"))
            {
                string[] data = jd["data"].ToString().Split('|');
                PayConfigInfo.Current_orderId = data[0];
                string orderInfo = data[1];
                JavaManager.Instance.PayByAlipayFromWeb(orderInfo);
                PayConfigInfo.isChange2Pay = true;
            } 
            else
            {
                Loading.Instance.ShowNoteMsg("发送请求下单错误:" + msg);
            }
        }
    }

    /// <summary>
    /// 发送请求创建商城充值订单-WeiXin
    /// </summary>
    IEnumerator SendRequiredCreateOrderByWX()
    {
        List<Parameter> param = new List<Parameter>();
        param.Add(new Parameter("uId", CommonBase._MyUserInfo.uiUserID.ToString()));
        param.Add(new Parameter("mId", ID.ToString()));
        param.Add(new Parameter("pId", "1"));
        //2 为alipay支付，3 为微信支付
        param.Add(new Parameter("payType", "3"));
        string webUrl = ConfigInfo.WEB_SERVICE_URL + "/SGWechatPay_CreateOrder.britetro?" + ParameterUtils.GetParamesQuery(param);
        Debug.Log("发送请求下单 " + webUrl);

        Loading.Instance.ShowLoadingMsg("正在请求下单", "下单超时");
        webUrl = webUrl.Replace(" ", string.Empty);
        WWW www = new WWW(webUrl);
        yield return www;
        Loading.Instance.HideLoadingMsg();

        if (!string.IsNullOrEmpty(www.error))
        {
            Loading.Instance.ShowNoteMsg("请求下单失败！");
        }
        else
        {
            string dataStr = www.text;
            JsonData jd = JsonMapper.ToObject(dataStr);
            string code = jd["code"].ToString();
            string msg = jd["msg"].ToString();
            Debug.Log("  @@@@@@@@@ dataStr:" + dataStr + "code == " + code );
            if (code.Equals("1000"))
            {
                // This reply carries no order number, so Current_orderId keeps whatever an earlier
                // order stored.
                string urlJsion = jd["data"].ToString();   // new 格式不带 orderid
                Debug.Log("data:" + urlJsion);
                // Tabs, newlines and all backslashes are removed before the handoff, so an escaped
                // quote \" reaches the bridge as ".
                urlJsion = urlJsion.Replace ("\t", string.Empty);
				urlJsion = urlJsion.Replace ("\n", string.Empty);
				urlJsion = urlJsion.Replace ("\\", string.Empty);
				JavaManager.Instance.SG_PayWeiXin(urlJsion);

            }
            else
            {
                Loading.Instance.ShowNoteMsg("发送请求下单错误:" + msg);
            }
        }
    }

    /// <summary>
    /// 发送AppStore支付获取订单回溯
    /// </summary>
    IEnumerator SendApplePay()
    {
        List<Parameter> param = new List<Parameter>();
        param.Add(new Parameter("uId", CommonBase._MyUserInfo.uiUserID.ToString()));
        // Reads ValueItemInfo, which only ShowPayProductList sets, so this path needs rows built
        // by that method.
        param.Add(new Parameter("mId", ValueItemInfo.ID.ToString()));
        // The dt value is an 18-digit local timestamp down to ten-thousandths of a second, which
        // makes each request URL distinct.
        param.Add(new Parameter("dt", DateTime.Now.ToString("yyyyMMddHHmmssffff")));
        string webUrl = ConfigInfo.WEB_SERVICE_URL + "/ApplePay_CreateOrder.britetro?" + ParameterUtils.GetParamesQuery(param);
        Debug.Log("  请求充值面值列表 webUrl:" + webUrl);

        WWW www = new WWW(webUrl);
        yield return www;
        Loading.Instance.HideLoadingMsg();

        if (!string.IsNullOrEmpty(www.error))
        {
            Loading.Instance.ShowNoteMsg("请求失败，请确认网络连接是否正常！");
        }
        else
        {
            string dataStr = www.text;
            Debug.Log ("  @@@@@@@@@ dataStr:" + dataStr);
            JsonData jd = JsonMapper.ToObject(dataStr);
            string code = jd["code"].ToString();
            string msg = jd["msg"].ToString();
            if (code.Equals("1000"))
            {
                string orderID =  jd["data"].ToString();
                string postUrl = ConfigInfo.WEB_SERVICE_URL + "/ApplePay_Receipt.britetro";
            }
            else
            {
                Loading.Instance.ShowNoteMsg(msg);
            }
        }
    }

    /// <summary>
    /// 发送查询订单状态
    /// </summary>
    IEnumerator SendRequiredQueryOrder()
    {
        // Waits one second after focus returns before asking the server about the order.
        yield return new WaitForSeconds(1f);
        List<Parameter> param = new List<Parameter>();
        // Uses the shared order number last stored by the Alipay or bank-card path.
        param.Add(new Parameter("orderno", PayConfigInfo.Current_orderId));
        string webUrl = ConfigInfo.WEB_SERVICE_URL + "/Pay_QueryOrder.britetro?" + ParameterUtils.GetParamesQuery(param);
        Debug.Log("发送请求验证订单 " + webUrl);

        Loading.Instance.ShowLoadingMsg("正在验证支付", "验证超时，请检查您的网络");
        webUrl = webUrl.Replace(" ", string.Empty);
        WWW www = new WWW(webUrl);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Loading.Instance.ShowNoteMsg("验证订单失败！");
        }
        else
        {
            string dataStr = www.text;
            JsonData jd = JsonMapper.ToObject(dataStr);
            string code = jd["code"].ToString();
            string msg = jd["msg"].ToString();
            Debug.Log("  @@@@@@@@@ dataStr:" + dataStr + "code == " + code );
            if (code.Equals("1000"))
            {
                string data = jd["data"].ToString();
                // data must be a JSON object with a boolean IsDone; the cast reads it from the
                // JsonData.
                bool IsDone = (bool)jd["data"]["IsDone"];
                if (IsDone)
                {
                    Loading.Instance.ShowNoteMsg("支付成功");
                }
                else
                {
                    Loading.Instance.ShowNoteMsg("支付未完成");
                }
            }
            else
            {
                Loading.Instance.ShowNoteMsg("发送请求验证订单错误:" + msg);
            }
        }
        // Reached after every branch, so the loading message is hidden once the result note has
        // been shown.
        Loading.Instance.HideLoadingMsg();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity sends focus changes to every active UICZItem, but the first one to run clears the
    /// shared flag, so only one order query starts per return to the app.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus && PayConfigInfo.isChange2Pay)
        {
            NGUIDebug.Log("focusStatus :" + focusStatus + "   发送刷新用户数据");
            PayConfigInfo.isChange2Pay = false;
            StartCoroutine(SendRequiredQueryOrder());
        }
    }
}
