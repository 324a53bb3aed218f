/*
 * Account panel that shows the player's nickname and a head image chosen by gender, with buttons
 * to close or switch account; while it exists, IsCanMove is cleared on UIGame and UIRoom, and
 * OnDestroy sets it back.
 */
using UnityEngine;

public class UIAccount : MonoBehaviour
{
    //关闭按钮
    public UIButton UIBtn_BackClose;
    //切换账号
    public UIButton UIBtn_ChangeID;
    //昵称
    public UILabel UILbl_NickName;
    //头像显示
    public UITexture UITexture_Head;

    void Start()
    {
        EventDelegate.Set(UIBtn_BackClose.onClick, OnBtnClose);
        EventDelegate.Set(UIBtn_ChangeID.onClick, OnBtnChagneID);
        UILbl_NickName.text = CommonBase._MyUserInfo.szNickName;
        // bBoy picks the "0_1" head, otherwise "0_0".
        UITexture_Head.mainTexture = Resources.Load("Image/Head/0_" + ((CommonBase._MyUserInfo.bBoy)? "1":"0")) as Texture;
        UIGame.IsCanMove = false;
        UIRoom.IsCanMove = false;
    }

    void OnDestroy()
    {
        UIGame.IsCanMove = true;
        UIRoom.IsCanMove = true;
    }

    private void OnBtnChagneID()
    {
        StartCoroutine(HallManager.Instance.OnLoadLoginScene());
    }

    public void OnBtnClose()
    {
        Loading.Instance.DestroyGameObject(gameObject);
    }
}
