/*
 * Shows one shop prop and sends its purchase. UIShop sets PropInfoItem and then starts
 * ShowPropInfo, which fills the price and bonus labels and fetches the prop image. The buy button
 * asks for confirmation, and OnConfirmPay sends a single-item buy request to the Z server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIShopItem : MonoBehaviour
{
    public UIButton UIBtn_Buy;
    public UITexture UITexture_PropImage;
    public UILabel UILbl_Price, UILbl_PresentGold;
    public PropInfo PropInfoItem;
    // Use this for initialization
    void Start()
    {
        EventDelegate.Set(UIBtn_Buy.onClick, OnBtnBuyPress);
    }

    public IEnumerator ShowPropInfo()
    {
        UILbl_Price.text = PropInfoItem.Price + CommonManager.GetMoneyTypeName(PropInfoItem.MoneyType);
        UILbl_PresentGold.text = PropInfoItem.PresentGold + "富贵豆";
        if (UITexture_PropImage != null)
        {
            string bundleUrl = "prop/" + PropInfoItem.Propid + ".jpg";
            AssetBundle bundle = AssetBundleManager.GetAssetBundle(bundleUrl);

            // A bundle not yet cached is downloaded for the prop's Version and looked up again; if
            // it is still missing, the texture stays unchanged.
            if (bundle == null)
            {
                yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(bundleUrl, PropInfoItem.Version));
                bundle = AssetBundleManager.GetAssetBundle(bundleUrl);
            }
            if (bundle != null)
            {
                UITexture_PropImage.mainTexture = bundle.mainAsset as Texture;
            }
        }
    }


    string GetPropImageName(int propID)
    {
        // Offsets the ID by 200, so prop 203 gives UI_ShopItem_3.
        return "UI_ShopItem_" + (propID - 200);
    }
    int GetPresentOtherNum(int propID)
    {
        // Returns a fixed amount times 100 for each listed prop ID, such as 15000 for 202, and 0
        // for 200 or any unlisted ID.
        if (propID == 200)
        {
            return 0;
        }
        else if (propID == 201)
        {
            return 60 * 100;
        }
        else if (propID == 202)
        {
            return 150 * 100;
        }
        else if (propID == 203)
        {
            return 400 * 100;
        }
        else if (propID == 204)
        {
            return 3000 * 100;
        }
        return 0;
    }

    void OnBtnBuyPress()
    {
        Loading.Instance.ShowBoxMsg("确定要花" + PropInfoItem.Price + CommonManager.GetMoneyTypeName(PropInfoItem.MoneyType) + "购买吗？", OnConfirmPay);
    }

    void OnConfirmPay()
    {
        TAG_PROP_BUY propBuy = new TAG_PROP_BUY();
        propBuy.dwUserID = CommonBase._MyUserInfo.uiUserID;
        // HallManager.MoneyType takes the prop's money type before the request is sent.
        HallManager.MoneyType = PropInfoItem.MoneyType;
        propBuy.nPropID = PropInfoItem.Propid;
        propBuy.iPropPayMoney = PropInfoItem.Price;

        propBuy.nPropBuyCount = 1;
        propBuy.iPresentGold = PropInfoItem.PresentGold;

        propBuy.nIPC = -1;
        NetZServer.Instance.ZServerSocket.SendData<TAG_PROP_BUY>(propBuy, (ushort)MainCmdID.ZPS_PROP, (ushort)ChildCmdID.ASS_PROP_BUY);
    }
}
