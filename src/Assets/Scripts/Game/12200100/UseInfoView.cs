/*
 * Shows the player's nickname and the in-game money GameTempMoney. The view is looked up once in
 * the scene with FindObjectOfType and then cached.
 */
using UnityEngine;

/// <summary>
/// 游戏里自己的信息：昵称和身上的金币(GameTempMoney：下注先扣除，结算加上输赢)
/// </summary>
public class UseInfoView : MonoBehaviour
{
    private static UseInfoView myInstance;

    public UILabel Label_Name;
    public UILabel Label_Money;

    [System.NonSerialized]
    public int GameTempMoney;

    public static UseInfoView Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(UseInfoView)) as UseInfoView;
            }
            return myInstance;
        }
    }

    public void ResLoad()
    {
        // Seeds the game money from the lobby iMoney, so bets and results applied later change
        // only this int copy.
        GameTempMoney = CommonBase._MyUserInfo.iMoney;
        OnUpdateUserInfo();
    }

    /// <summary>
    /// 刷新显示；参数不用，显示的是 GameTempMoney
    /// </summary>
    public void OnUpdateUserInfo(object data = null)
    {
        Label_Name.text = CommonBase._MyUserInfo.szNickName;
        Label_Money.text = GameTempMoney.ToString();
    }
}
