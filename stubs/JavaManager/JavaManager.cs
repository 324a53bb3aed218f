// Stand-in for JavaManager, the bridge to the Android plug-in (web view, clipboard, other apps, APK install,
// and the Alipay, WeChat and UnionPay SDKs). No app, web view or payment is here: each call is logged and
// does nothing, so nothing is ever paid.
using UnityEngine;

public class JavaManager
{
    private static readonly JavaManager instance = new JavaManager();

    public static JavaManager Instance
    {
        get { return instance; }
    }

    public bool CheckIsInstallApk(string packageName)
    {
        Debug.Log("JavaManager.CheckIsInstallApk " + packageName + ": not installed");
        return false;
    }

    public void StartWebView(string url)
    {
        Debug.Log("JavaManager.StartWebView " + url);
    }

    public void ClipDataToClipboard(string text)
    {
        Debug.Log("JavaManager.ClipDataToClipboard " + text);
    }

    public void StartWeiXin()
    {
        Debug.Log("JavaManager.StartWeiXin");
    }

    public void StartQQ(string number)
    {
        Debug.Log("JavaManager.StartQQ " + number);
    }

    public void InstallApk(string packageName, string file)
    {
        Debug.Log("JavaManager.InstallApk " + packageName + " " + file);
    }

    public void PayByBankUnion(string orderInfo)
    {
        Debug.Log("JavaManager.PayByBankUnion " + orderInfo + ": not paid");
    }

    public void PayByAlipayFromWeb(string orderInfo)
    {
        Debug.Log("JavaManager.PayByAlipayFromWeb " + orderInfo + ": not paid");
    }

    public void SG_PayWeiXin(string json)
    {
        Debug.Log("JavaManager.SG_PayWeiXin " + json + ": not paid");
    }
}
