/*
 * Shows a dialog about a game the player dropped out of, filled from a disconnect settlement
 * message. ShowCutInfo formats the drop time, room name, round number and money before and after,
 * then fills the optional result, win/loss and detail areas only when they are present. The detail
 * text is split on ';' into one table row per part. Start wires the close button.
 */
using UnityEngine;
using System;


/// <summary>
/// 掉线结算界面
/// </summary>
public class UICutInfo : MonoBehaviour
{
    public UILabel UILbl_Note;
    public UILabel UILbl_PreMoney;
    public UILabel UILbl_AfterMoney;
    public UILabel UIlbl_LostWin;

    public UILabel UILbl_Result;

    public Transform Parent_Table;
    public GameObject Pre_Item;

    public UIButton UIBtn_Close;

	// Use this for initialization
	void Start () 
    {
        EventDelegate.Set(UIBtn_Close.onClick, OnBtnClose);
	}

    public void ShowCutInfo(MSG_S_GAME_NET_CUT_FINISH_INFO msg)
    {
        // tmNetCut is added as seconds to 1970-01-01 08:00:00, e.g. 3600 gives "1970-01-01
        // 09:00:00".
        System.DateTime time = new System.DateTime(1970, 1, 1, 8, 0, 0);
        time = time.AddSeconds(msg.tmNetCut);
        string timeStr = time.ToString("yyyy-MM-dd HH:mm:ss");

        UILbl_Note.text = "您于" + timeStr + "，在\"" 
            + CommonManager.TrimByteString(CommonManager.ByteArrayToString(msg.szRoomName))
            + "\"的第" + msg.iGameRoundCnt + "局游戏中断线";
        UILbl_PreMoney.text = msg.iPreMoney + CommonManager.GetMoneyName();
        UILbl_AfterMoney.text = msg.iAfterMoney + CommonManager.GetMoneyName();

        // The optional labels are null-checked so dialog prefabs without them still work.
        if (UILbl_Result != null)
        {
            UILbl_Result.text = CommonManager.ByteArrayToString(msg.szGameResult);
        }

        if (UIlbl_LostWin != null)
        {
            UIlbl_LostWin.text = msg.iWinLoseMoney.ToString();
        }

        if (Parent_Table != null)
        {
            string tableStr = CommonManager.ByteArrayToString(msg.szGameDetail);
            // Trimmed before splitting; Split keeps empty parts, so "a;b;" yields three rows, the
            // last one empty.
            tableStr = CommonManager.TrimByteString(tableStr);
            string[] items = tableStr.Split(';');

            for (int i = 0; i < items.Length; i++)
            {
                GameObject obj = (GameObject)Instantiate(Pre_Item);
                obj.transform.parent = Parent_Table;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.SetActive(true);

                UILabel UIL_Item = obj.GetComponent<UILabel>();
                UIL_Item.text = items[i];
            }
            // Asks the UITable to lay out the new rows on its next update.
            Parent_Table.GetComponent<UITable>().repositionNow = true;
        }
    }

    void OnBtnClose()
    {
        // Closes through Loading instead of calling Destroy directly.
        Loading.Instance.DestroyGameObject(gameObject);
    }
}
