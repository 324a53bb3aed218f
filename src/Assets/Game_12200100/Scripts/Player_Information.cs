/*
 * Shows up to eight seats, each with a head sprite, a nickname label and win effects, driven
 * through a PureMVC mediator. Start waits one frame, then registers Player_Information_Mediator
 * with the shared GameFacade, and OnDestroy removes it by the same name. The arrays must be
 * filled, for example by ResLoad, before any show or hide method runs, since each indexes them by
 * seat number 0 to 7.
 */
using UnityEngine;
using System.Collections;
using Game_12200100;

public class Player_Information : MonoBehaviour
{
    #region MVC 初始
    private GameFacade facade;
    #endregion

    /// <summary>
    /// 座位头像
    /// </summary>
    public UISprite[] Head;

    /// <summary>
    /// 座位昵称
    /// </summary>
    public UILabel[] NickName;

    /// <summary>
    /// 中奖特效1
    /// </summary>
    public GameObject[] Effect1;

    /// <summary>
    /// 中奖特效2
    /// </summary>
    public GameObject[] Effect2;


    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();

        facade = GameFacade.Instance as GameFacade;
        facade.RegisterMediator(new Player_Information_Mediator(this));

        yield return new WaitForEndOfFrame();

    }



    public void ResLoad()
    {
        Head = new UISprite[8];
        NickName = new UILabel[8];
        Effect1 = new GameObject[8];
        Effect2 = new GameObject[8];

        for (int i = 0; i < 8; i++)
        {
            // Seat i uses the children named Table0 plus i+1, so seat 0 resolves to
            // Information_Table/Table01Head_BG/Head.
            Head[i] = transform.FindChild("Information_Table/Table0" + (i + 1) + "Head_BG/Head").GetComponent<UISprite>();
            NickName[i] = transform.FindChild("Information_Table/Table0" + (i + 1) + "Nichen_BG/Label").GetComponent<UILabel>();
            Effect1[i] = transform.FindChild("Information_Table/Table0" + (i + 1) + "Player_Effect1").gameObject;
            Effect2[i] = transform.FindChild("Information_Table/Table0" + (i + 1) + "Player_Effect2").gameObject;

        }
    }


    public void ShowPlayerTable(PlayerTable player, bool state)
    {
        // A null player or an index of 8 or more does nothing. The sprite and text are updated
        // even when state is false, so a hidden seat keeps its last look.
        if (player != null && player.Index < 8)
        {
            Debug.Log("显示某座位头像:" + player.Index);
            Head[player.Index].gameObject.SetActive(state);
            Head[player.Index].spriteName = player.bBoy?"smalldefshowboy":"smalldefshowgril";


            NickName[player.Index].gameObject.SetActive(state);
            NickName[player.Index].text = player.iNick;

        }
    }
    public void InitAllTable()
    {
        for (int i = 0; i < 8; i++)
        {
            // Only the head is deactivated; the nickname label stays active but is emptied.
            Head[i].gameObject.SetActive(false);
            NickName[i].text = string.Empty;
        }
    }
    public void ShowPlayerTableEffect(PlayerTable player, bool state)
    {
        // Only Effect1 is toggled here and in HideAllTableEffect; Effect2 is never switched.
        if (player != null && player.Index < 8)
        {
            Debug.Log("有玩家中奖:" + player.Index);
            Effect1[player.Index].SetActive(state);
        }
    }

    public void HideAllTableEffect()
    {
        for (int i = 0; i < 8; i++)
        {
            Effect1[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnDestroy()
    {
        facade.RemoveMediator("Player_Information_Mediator");
    }
}
