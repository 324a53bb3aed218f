/*
 * Builds the recharge screen: a grid with one buyable row per denomination for the selected pay
 * way. Start registers the screen with HallManager and shows the coin balance. If the cached list
 * in PayConfigInfo for that way is empty, it waits for a fetch before building the rows. Because
 * the lists live in PayConfigInfo, later openings skip the request. Web pay ways fill PayItem
 * lists through SendRequiredPayMoneyList and draw them with InitPayItem; the App Store way fills
 * PayMoneyValueInfoList through GetIOSMoneyValueList and draws it with ShowPayProductList. Each
 * row's Button_Buy UICZItem receives the denomination ID, and for the App Store also the info
 * object, which it sends when clicked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Britetro.ServiceSDK.Data;
using Britetro.ServiceSDK.Common;
using LitJson;


/// <summary>
/// 充值界面
/// </summary>
public class UICZList : MonoBehaviour
{
    public UILabel UILb_MyMoney;
    public UIButton UIBtn_Close;
    public Transform Grid;
    public GameObject ITemPrefab;

    private System.Collections.Generic.List<PayItem> PayItemList;

    // Use this for initialization
    IEnumerator Start()
    {
        EventDelegate.Set(UIBtn_Close.onClick, OnClick_Close);
        // Registers the screen so other hall code can reach it, for example to call UpdateMyMoney.
        HallManager.Instance.UI_CZList = this;

        UpdateMyMoney();

        Loading.Instance.ShowLoadingMsg("正在请求面额列表", "连接超时");
        // Each case passes its own way string to the server as the way query value and keeps its
        // own cached list.
        switch (PayConfigInfo.SelectPayWay)
        {
            case PAYBYWAY.ALIPAY:
                if (PayConfigInfo.PayItemListByAlipay.Count == 0)
                {
                    // yield return StartCoroutine waits until the fetch ends; a failed fetch
                    // leaves the list empty, so no rows are drawn and the next opening fetches
                    // again.
                    yield return StartCoroutine(SendRequiredPayMoneyList(PayConfigInfo.PayItemListByAlipay, "4"));
                }
                InitPayItem(PayConfigInfo.PayItemListByAlipay);
                break;
            case PAYBYWAY.WEIXIN:
                if (PayConfigInfo.PayItemListByWX.Count == 0)
                {
                    yield return StartCoroutine(SendRequiredPayMoneyList(PayConfigInfo.PayItemListByWX, "17"));
                }
                InitPayItem(PayConfigInfo.PayItemListByWX);
                break;
            case PAYBYWAY.YeePay:
                if (PayConfigInfo.PayItemListByBankUnion.Count == 0)
                {
                    yield return StartCoroutine(SendRequiredPayMoneyList(PayConfigInfo.PayItemListByBankUnion, "9"));
                }
                InitPayItem(PayConfigInfo.PayItemListByBankUnion);
                break;
            case PAYBYWAY.APPSTOREPAY:
                if(PayConfigInfo.PayMoneyValueInfoList.Count == 0)
                {
                    yield return StartCoroutine(GetIOSMoneyValueList());
                }
                ShowPayProductList();
                break;
            default:
                break;
        }
        // Hidden after the rows are built, for every pay way.
        Loading.Instance.HideLoadingMsg(); 
    }

    /// <summary>
    /// 更新我的游戏币
    /// </summary>
    public void UpdateMyMoney()
    {
        UILb_MyMoney.text = CommonBase._MyUserInfo.iMoney.ToString();
    }

    void OnClick_Close()
    {
        // The App Store screen closes through Loading; the other ways first reactivate the Hall_ZF
        // panel under Parent_SecondUI and then destroy this screen.
        if(PayConfigInfo.SelectPayWay == PAYBYWAY.APPSTOREPAY)
        { 
            Loading.Instance.DestroyGameObject(gameObject);
        }
        else 
        {
            GameObject obj = HallManager.Instance.Parent_SecondUI.FindChild("Hall_ZF").gameObject;
            obj.SetActive(true);

            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Appends rows without clearing Grid, so it is meant to run once per screen instance.
    /// </summary>
    void InitPayItem(System.Collections.Generic.List<PayItem> listRef)
    {
        for (int i = 0; i < listRef.Count; i++)
        {
            GameObject obj = Instantiate(ITemPrefab) as GameObject;
            obj.gameObject.SetActive(true);
            obj.transform.parent = Grid;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            UILabel UILb_Name = obj.transform.FindChild("Label_Name").GetComponent<UILabel>();
            UILabel UILb_Value = obj.transform.FindChild("Label_Value").GetComponent<UILabel>();

            // The coin amount shown is Wallet times 100, e.g. Wallet 6 shows 600 before the coin
            // label, while Value is shown unchanged.
            UILb_Name.text = (listRef[i].Wallet * 100).ToString() + "游戏币";
            UILb_Value.text = listRef[i].Value.ToString();

            UICZItem UIMC_Item = obj.transform.FindChild("Button_Buy").GetComponent<UICZItem>();
            UIMC_Item.ID = listRef[i].ID;
        }
        UIGrid gridT = Grid.GetComponent<UIGrid>();
        // Reposition runs after every row is parented, so the grid lays them all out in one pass.
        gridT.Reposition();
    }

    /// <summary>
    /// 发送获取苹果支付的面值列表
    /// </summary>
    IEnumerator GetIOSMoneyValueList() {
        
        List<Parameter> param = new List<Parameter>();
        param.Add(new Parameter("areaId", CommonBase.AreaID.ToString()));
        param.Add(new Parameter("dt", DateTime.Now.ToString("yyyyMMddHHmmssffff")));
        string webUrl = ConfigInfo.WEB_SERVICE_URL + "/ApplePay_Money.britetro?" + ParameterUtils.GetParamesQuery(param);
        Debug.Log("  请求充值面值列表 webUrl:" + webUrl);

        WWW www = new WWW(webUrl);
        yield return www;
        // The loading message is hidden before parsing, whatever the outcome.
        Loading.Instance.HideLoadingMsg();

        if (!string.IsNullOrEmpty(www.error))
        {
            Loading.Instance.ShowNoteMsg("请求失败！error:" + www.error);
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
                string data = jd["data"].ToString();

                Debug.Log("  data:" + data);

                // Appends to the shared list without clearing it; Start calls this only while that
                // list is empty.
                for (int i = 0; i < jd["data"].Count; i++)
                {
                    PayMoneyValueInfo payInfo = new PayMoneyValueInfo();
                    payInfo.ID = int.Parse(jd["data"][i]["ID"].ToString());
                    // The store product ID is formed by appending the numeric ID to a fixed
                    // prefix.
                    payInfo.ProductID = "com.lorvetro.jjhall" + payInfo.ID;
                    int walletMoney =  int.Parse(jd["data"][i]["Wallet"].ToString());
                    // The name shows Wallet times 100 followed by the money name, e.g. Wallet 6
                    // gives 600.
                    payInfo.ProductName = walletMoney * 100 + CommonManager.GetMoneyName();
                    int value =  int.Parse(jd["data"][i]["Value"].ToString());
                    payInfo.Wallet = walletMoney;
                    // Converting the int to a string and back leaves the value unchanged.
                    payInfo.MoneyValue = int.Parse(value.ToString());
                    PayConfigInfo.PayMoneyValueInfoList.Add(payInfo);
                }
            }
        }    
    }


    /// <summary>
    /// 展示订阅商品列表
    /// </summary>
    void ShowPayProductList()
    {              
        // Sorts the shared list in place with PayMoneyValueInfo's own comparison, so the cached
        // order persists; List.Sort throws if that type defines no comparison.
        PayConfigInfo.PayMoneyValueInfoList.Sort ();
        Debug.LogError("PayMoneyValueInfoList.Count " + PayConfigInfo.PayMoneyValueInfoList.Count);
        for (int i = 0; i < PayConfigInfo.PayMoneyValueInfoList.Count; i++)
        {
            GameObject obj = Instantiate(ITemPrefab) as GameObject;
            obj.transform.parent = Grid;
            obj.name = "item_"+i;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);

            UILabel UILb_Name = obj.transform.FindChild("Label_Name").GetComponent<UILabel>();
            UILabel UILb_Value = obj.transform.FindChild("Label_Value").GetComponent<UILabel>();

            UILb_Name.text = (PayConfigInfo.PayMoneyValueInfoList[i].Wallet * 100).ToString() +CommonManager.GetMoneyName();
            UILb_Value.text = PayConfigInfo.PayMoneyValueInfoList[i].MoneyValue.ToString();

            UICZItem UIMC_Item = obj.transform.FindChild("Button_Buy").GetComponent<UICZItem>();
            // Both fields are set because SendApplePay reads ValueItemInfo.ID while the web paths
            // read ID.
            UIMC_Item.ValueItemInfo = PayConfigInfo.PayMoneyValueInfoList[i];
            UIMC_Item.ID = PayConfigInfo.PayMoneyValueInfoList[i].ID;
        }

        UIGrid gridT = Grid.GetComponent<UIGrid>();
        gridT.Reposition();
    }

    /// <summary>
    /// 发送请求充值面额列表
    /// </summary>
    IEnumerator SendRequiredPayMoneyList(System.Collections.Generic.List<PayItem> listRef, string payWay)
    {
        System.Collections.Generic.List<Parameter> param = new System.Collections.Generic.List<Parameter>();
        param.Add(new Parameter("areaid", ConfigInfo.AreaID.ToString()));
        param.Add(new Parameter("way", payWay));
        string webUrl = ConfigInfo.WEB_SERVICE_URL + "/Pay_Money.britetro?" + ParameterUtils.GetParamesQuery(param);
        Debug.Log("发送请求充值面额 webUrl:" + webUrl);

        webUrl = webUrl.Replace(" ", string.Empty);
        WWW www = new WWW(webUrl);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Loading.Instance.ShowNoteMsg("请求充值面额失败！");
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
                for (int i = 0; i < jd["data"].Count; i++)
                {
                    PayItem item = new PayItem();
                    // The explicit casts expect integer JSON values for ID, Value and Wallet.
                    item.ID = (int)jd["data"][i]["ID"];
                    item.Value = (int)jd["data"][i]["Value"];
                    item.Wallet = (int)jd["data"][i]["Wallet"];
                    listRef.Add(item);
                    Debug.Log("PayItem:  ID:" + item.ID + "  Value:" + item.Value + "  Wallet:" + item.Wallet);
                }

            }
            else
            {
                // On any code other than "1000" the list stays empty, so Start draws no rows.
                Loading.Instance.ShowNoteMsg("请求充值面额错误:" + msg);
            }
        }
    }
}
