/*
 * Exit dialog. Start binds the close and return buttons to destroying the dialog. Change account
 * starts the hall's login-scene coroutine on this component, and exit calls HallManager to quit.
 */
using UnityEngine;

public class UIExit : MonoBehaviour
{
    //------------------------------------------------------------------------------/
    //退出界面
    //------------------------------------------------------------------------------/

    #region Values
    //关闭按键
    public UIButton UIBtn_Close;
    //返回按键
    public UIButton UIBtn_Return;
    //切换账号按键
    public UIButton UIBtn_ChangeAccount;
    //退出按键
    public UIButton UIBtn_Exit;
    #endregion

    #region Creator
    void Start()
    {
        EventDelegate.Set(UIBtn_Close.onClick, this.OnBtnClose);
        EventDelegate.Set(UIBtn_Return.onClick, this.OnBtnClose);
        EventDelegate.Set(UIBtn_ChangeAccount.onClick, this.OnBtnChangeAccount);
        EventDelegate.Set(UIBtn_Exit.onClick, this.OnBtnExit);
    }
    #endregion

    #region Custom Function

    //关闭界面
    void OnBtnClose()
    {
        Loading.Instance.DestroyGameObject(this.gameObject);
    }

    /// <summary>
    /// 退出
    /// </summary>
    private void OnBtnExit()
    {
        HallManager.Instance.QuitGame();
    }

    //切换账号
    public void OnBtnChangeAccount()
    {
        // The coroutine runs on this dialog's component, so Unity stops it if the dialog is
        // destroyed before it finishes.
        StartCoroutine(HallManager.Instance.OnLoadLoginScene());
    }
    #endregion
}
