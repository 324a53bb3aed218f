/*
 * Shows one family entry from a GroupInfo record and lets the player copy its contact number.
 * ShowInfo fills the labels from FamilyInfo_Data, so the data must be assigned first. Clicking the
 * item opens a message box with the group's sign text. Its confirm action copies the number and,
 * for chat types 0 and 1, offers to launch the matching messaging app if that package is
 * installed. The close button hides the detail panel and restores the default sprites that
 * BeSelect swaps in.
 */
using UnityEngine;

public class UIFamilyItem : MonoBehaviour
{
    public UIButton UIBtn_ClickItem;
    public UIButton UIBtn_ClickClose;
    public GameObject FamilyInfo;
    public UILabel UILbl_FamilyName;
    public UILabel UILbl_FamilyInfoName;
    public UILabel UILbl_ZuzhangName;
    public UILabel UILbl_PeopleCount;
    public UILabel UILbl_InfoPeopleCount;
    public UILabel UILbl_Ad;

    /// <summary>
    /// Every handler reads this field without a null check, so it must be set before ShowInfo or
    /// any button press.
    /// </summary>
    private GroupInfo familyInfo_Data;

    public GroupInfo FamilyInfo_Data
    {
        get { return familyInfo_Data; }
        set { familyInfo_Data = value; }
    }

    public static UIFamilyItem CurrentItem;
    UISprite Icon;

    UISprite Black;

    void Start()
    {
        EventDelegate.Set(UIBtn_ClickItem.onClick, OnBtn_CLickItemEvent);
        EventDelegate.Set(UIBtn_ClickClose.onClick, OnBtn_ClickCloseEvent);
        // Both children are looked up by name once. BeSelect and BeReset tolerate a missing Icon
        // but not a missing GreyBox.
        Icon = this.transform.FindChild("Icon").GetComponent<UISprite>();
        Black = this.transform.FindChild("GreyBox").GetComponent<UISprite>();
    }

    public void ShowInfo()
    {
        UILbl_FamilyName.text = familyInfo_Data.szGroupName;
        UILbl_FamilyInfoName.text = familyInfo_Data.szGroupName;
        UILbl_ZuzhangName.text = familyInfo_Data.uMasterNick;
        UILbl_PeopleCount.text = familyInfo_Data.uGroupPersonNum.ToString();
        UILbl_InfoPeopleCount.text = familyInfo_Data.uGroupPersonNum.ToString();
        UILbl_Ad.text = familyInfo_Data.szGroupNote;
    }

    void OpenTencent()
    {
        Debug.LogError("1111111111111111  szWebChatNum:"+ familyInfo_Data.szWebChatNum+" chatType:"+familyInfo_Data.btChatNumType);
        // The number is copied before the type check, so a type other than 0 or 1 is still copied
        // but gets no prompt.
        JavaManager.Instance.ClipDataToClipboard(familyInfo_Data.szWebChatNum);
        if (familyInfo_Data.btChatNumType == 0)
        {

            Loading.Instance.ShowBoxMsg("复制成功，是否打开微信添加" + familyInfo_Data.szGroupName + "家族的微信账号？", () =>
            {
                // The app launch is offered only if its package is installed; otherwise a notice
                // box with an empty callback is shown.
                if (!JavaManager.Instance.CheckIsInstallApk("com.tencent.mm"))
                {
                    Loading.Instance.ShowBoxMsg("您还没有安装微信！", () =>
                    {

                    },
                        false, false);
                }
                else
                {
                    JavaManager.Instance.StartWeiXin();
                }

            },
                false, false);
        }
        else if (familyInfo_Data.btChatNumType == 1)
        {
            Loading.Instance.ShowBoxMsg("复制成功，是否打开QQ添加" + familyInfo_Data.szGroupName + "家族的QQ账号？", () =>
            {
                if (!JavaManager.Instance.CheckIsInstallApk("com.tencent.mobileqq"))
                {
                    Loading.Instance.ShowBoxMsg("您还没有安装安装QQ！", () =>
                    {

                    },
                        false, false);
                }
                else
                {
                    JavaManager.Instance.StartQQ(familyInfo_Data.szWebChatNum);
                }

            },
                false, false);
        }
    }

    void OnBtn_CLickItemEvent()
    {
        Debug.Log("  szGroupSign:" + this.familyInfo_Data.szGroupSign);
        // OpenTencent is the confirm callback, so the copy happens only after the player accepts
        // this box.
        Loading.Instance.ShowBoxMsg(this.familyInfo_Data.szGroupSign, OpenTencent,
                false, true);
    }

    void OnBtn_ClickCloseEvent()
    {
        FamilyInfo.SetActive(false);
        BeReset();
    }

    /// <summary>
    /// Switches to the selected sprite pair; BeReset restores the default pair.
    /// </summary>
    public void BeSelect()
    {
        if (Icon != null)
        {
            Icon.spriteName = "UI_JZ_MyIcon";
        }
        Black.spriteName = "UI_JZ_Black";
    }

    public void BeReset()
    {

        if (Icon != null)
        {
            Icon.spriteName = "UI_JZ_QunIcon";
        }
        Black.spriteName = "UI_JZ_Groy";
    }
}
