/*
 * Shows the payment-method choice panel with the player's money, and opens the next payment panel
 * for the chosen method. Start wires the buttons and registers the panel on HallManager.Instance.
 * It also shows each method button only when its ConfigInfo flag is on. A click stores the method
 * in PayConfigInfo.SelectPayWay, then loads the next panel from an asset bundle and hides this
 * one.
 */
using UnityEngine;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.Zip;
using Britetro.ServiceSDK.Data;
using Britetro.ServiceSDK.Common;

public class UIPayByInterface : MonoBehaviour
{
    public UIButton UIBtn_Alipay;  //支付宝支付
    public UIButton UIBtn_Weixin;  //微信支付
    public UIButton UIBtn_Unionpay;//网银支付
    public UIButton UIBtn_Close;   //关闭

    public UILabel UILb_MyMoney;

    // Use this for initialization
    void Start()
    {

        EventDelegate.Set(this.UIBtn_Alipay.onClick, OnClick_Alipay);
        EventDelegate.Set(this.UIBtn_Weixin.onClick, OnClick_Weixin);
        EventDelegate.Set(this.UIBtn_Unionpay.onClick, OnClickBankUnion);
        EventDelegate.Set(this.UIBtn_Close.onClick, OnClick_Close);
        HallManager.Instance.UI_PayByInterface = this;

        if (ConfigInfo.IsAlipay)
        {
            if(UIBtn_Alipay != null)
                UIBtn_Alipay.gameObject.SetActive(true);
        }
        else
        {
            if(UIBtn_Alipay != null)
                UIBtn_Alipay.gameObject.SetActive(false);
        }

        if (ConfigInfo.IsWeiXinpay)
        {
            if(UIBtn_Weixin != null)
                UIBtn_Weixin.gameObject.SetActive(true);
        }
        else
        {
            if(UIBtn_Weixin != null)
                UIBtn_Weixin.gameObject.SetActive(false);
        }

        if (ConfigInfo.IsCardpay)
        {
            if(UIBtn_Unionpay != null)
                UIBtn_Unionpay.gameObject.SetActive(true);
        }
        else
        {
            if(UIBtn_Unionpay != null)
                UIBtn_Unionpay.gameObject.SetActive(false);
        }

        UpdateMyMoney();
    }

    public void UpdateMyMoney()
    {
        UILb_MyMoney.text = CommonBase._MyUserInfo.iMoney.ToString();
    }

    void OnClick_Alipay()
    {
        PayConfigInfo.SelectPayWay = PAYBYWAY.ALIPAY;
        ShowNextUI();
    }

    void OnClickCardpay()
    {
        PayConfigInfo.SelectPayWay = PAYBYWAY.CardPay;
        ShowCardPayUI();
    }

    void OnClickBankUnion()
    {
        // The bank button selects YeePay rather than a separate union-pay value.
        PayConfigInfo.SelectPayWay = PAYBYWAY.YeePay;
        ShowNextUI();
    }

    void OnClick_Weixin()
    {
        PayConfigInfo.SelectPayWay = PAYBYWAY.WEIXIN;
        ShowNextUI();
    }

    void OnClick_Close()
    {
        // Closing destroys this panel, whereas moving on to a payment panel only hides it.
        Loading.Instance.DestroyGameObject(gameObject);
    }

    void ShowNextUI()
    {
        StartCoroutine(CommonManager.CreateGameObjectFromAssetBundle(false, "/Prefab/Hall/Hall_CZ.u3d",(obj)
            => {
                // Setting parent keeps the world transform, so local position and scale are reset
                // to place the panel at the parent's origin at unit scale.
                obj.transform.parent = HallManager.Instance.Parent_SecondUI;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // This panel is hidden only once the new panel has loaded, so it stays visible
                // while the bundle loads.
                gameObject.SetActive(false);
            },0 ));
    }

    void ShowCardPayUI()
    {
        StartCoroutine(CommonManager.CreateGameObjectFromAssetBundle(false, "/Prefab/Hall/Hall_Card.u3d", (obj)
            => {
                obj.transform.parent = HallManager.Instance.Parent_SecondUI;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                gameObject.SetActive(false);
            }, 0));
    }
}
