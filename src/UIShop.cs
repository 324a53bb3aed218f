/*
 * Builds the shop screen. Start wires the buttons, shows the treasure and bank balances, and
 * starts a coroutine that downloads prop.xml from ConfigInfo.WEB_SITE_URL. Each item element
 * becomes a PropInfo, which is handed to a new UIShopItem cloned from Pre_ShopItem under
 * Parent_ShopItem; the grid is repositioned once all items are added. The pay button opens a web
 * page for the current login ID, and both return buttons destroy this screen through Loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mono.Xml;

public class UIShop : MonoBehaviour
{

    public UIButton UIBtn_Return, UIBtn_BackClose, UIBtn_Pay;

    public UILabel UILbl_Yuanbao, UILbl_Bank;

    public Transform Parent_ShopItem;
    public GameObject Pre_ShopItem;

    static Dictionary<string, int> giveList = new Dictionary<string, int>
    {
        {"0",0},
        {"500000",300000},
        {"200000",150000},
        {"100000",50000},
        {"50000",10000}
    };



    // Use this for initialization
    void Start()
    {
        EventDelegate.Set(UIBtn_Return.onClick, OnBtnReturnPress);
        EventDelegate.Set(UIBtn_BackClose.onClick, OnBtnReturnPress);
        EventDelegate.Set(UIBtn_Pay.onClick, OnBtnPayPress);
        ShowPlayerInfo();
        StartCoroutine(ShowShopItemList());
    }

    public void ShowPlayerInfo()
    {
        UILbl_Yuanbao.text = CommonBase._MyUserInfo.iTreasure.ToString();
        UILbl_Bank.text = CommonBase._MyUserInfo.iBank.ToString();
    }

    System.Collections.IEnumerator ShowShopItemList()
    {
        Loading.Instance.ShowLoadingMsg("正在获取商城信息", "获取超时！");
        // The random xRand value makes each request URL different, so a cached copy of the file is
        // not reused.
        string url = ConfigInfo.WEB_SITE_URL + "/Phone/Prop/prop.xml?xRand=" + UnityEngine.Random.Range(1, 999999);
        WWW www = new WWW(url);
        yield return www;
        Loading.Instance.HideLoadingMsg();
        // On a download error, the loading message is already hidden and no items are created.
        if(www.error!=null)
        {
            Debug.LogError("获取商城信息错误！！ error:" + www.error);
            Loading.Instance.ShowNoteMsg("获取失败！");
            yield break;
        }
        SecurityParser sp = new SecurityParser();
        sp.LoadXml(www.text.Trim());
        System.Security.SecurityElement SE = sp.ToXml();
        // Only direct children tagged item are read. Inside them, unknown tags are skipped, and
        // numeric fields use int.Parse, which throws on text that is not an integer.
        foreach (System.Security.SecurityElement item in SE.Children)
        {
            if (item.Tag.Equals("item"))
            {
                PropInfo propItem = new PropInfo();
                foreach (System.Security.SecurityElement childItem in item.Children)
                {
                    switch (childItem.Tag)
                    {
                        case "propid":
                            propItem.Propid = int.Parse(childItem.Text);
                            break;
                        case "version":
                            propItem.Version = int.Parse(childItem.Text);
                            break;
                        case "price":
                            propItem.Price = int.Parse(childItem.Text);
                            break;
                        case "vipprice":
                            propItem.Vipprice = int.Parse(childItem.Text);
                            break;
                        case "propname":
                            propItem.Propname = childItem.Text;
                            break;
                        case "moneyType":
                            propItem.MoneyType = int.Parse(childItem.Text);
                            break;
                        case "intro":
                            propItem.Intro = childItem.Text;
                            break;
                        case "proptype":
                            propItem.Proptype = int.Parse(childItem.Text);
                            break;
                        case "presentGold":
                            propItem.PresentGold = int.Parse(childItem.Text);
                            break;
                        default:
                            break;
                    }
                }
                // localPosition and localScale are reset after parenting, so the grid decides
                // where the item sits.
                GameObject go = Instantiate(Pre_ShopItem) as GameObject;
                go.transform.parent = Parent_ShopItem;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                UIShopItem shopItem = go.GetComponent<UIShopItem>();
                shopItem.PropInfoItem = propItem;
                StartCoroutine(shopItem.ShowPropInfo());
            }
        }
        // A single reposition after the loop lays out every item at once.
        Parent_ShopItem.GetComponent<UIGrid>().repositionNow = true;
    }

    void OnBtnPayPress()
    {
        // Opens the pay page with the logged-in user's login ID in the query string.
        JavaManager.Instance.StartWebView(ConfigInfo.WEB_SITE_URL +"/pay/?userName="+HallManager.Instance.MyUserInfo.szLoginID);
    }

    void OnBtnReturnPress()
    {
        Loading.Instance.DestroyGameObject(gameObject);
    }
    
}
