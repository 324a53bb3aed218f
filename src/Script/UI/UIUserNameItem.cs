/*
 * Represents one row of the saved-account list. Start links its delete child back to this row, and
 * a click copies the row's text into the login panel's ID or phone field, chosen by the current
 * login way, then calls the matching list button handler.
 */
using UnityEngine;

public class UIUserNameItem : MonoBehaviour {

    public UILabel UILbl_UserName;
    public GameObject Obj_Delete;
    [System.NonSerialized]
    public UIHallLogin HallLoginManager;
    [System.NonSerialized]
    public UIUserNameDelete UIDeleteItem;
    [System.NonSerialized]
    public bool IsHover = false;
    void Start()
    {
        UIDeleteItem = Obj_Delete.GetComponent<UIUserNameDelete>();
        UIDeleteItem.UIUserNameManager = this;
        UIDeleteItem.UISprite_Delete.enabled = true;
    }

    void OnClick()
    {
        if (HallLoginManager.Login_Way == 1)
        {
            HallLoginManager.SetIDAcount(UILbl_UserName.text);
            HallLoginManager.OnBtnShowUserNameList();
        }
        else if (HallLoginManager.Login_Way == 2)
        {
            HallLoginManager.SetPhoneAccout(UILbl_UserName.text);
            HallLoginManager.OnBtnShowPhoneList();
        }
    }
}
