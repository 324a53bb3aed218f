/*
 * Feedback panel. Start wires three close buttons to destroy the panel through HallManager and
 * wires the send button to OnBtnSendPress. Sending trims the input and converts it to bytes. It
 * rejects fewer than 10 or more than 200 bytes with a note. Otherwise it sends a C_USER_SUGGESTION
 * with a fixed 50-byte title to the Z server using codes 121 and 8.
 */
using System;
using UnityEngine;

public class UIFeedBack : MonoBehaviour
{
    public UIInput UIInput_Content;

    public UIButton UIBtn_Close;
    public UIButton UIBtn_BackClose;

    public UIButton UIBtn_Send;
    public UIButton UIBtn_BtnClose;

	void Start ()
    {
        EventDelegate.Set(UIBtn_Close.onClick, OnBtnClosePress);
        EventDelegate.Set(UIBtn_BackClose.onClick, OnBtnClosePress);
        EventDelegate.Set(UIBtn_BtnClose.onClick, OnBtnClosePress);
        EventDelegate.Set(UIBtn_Send.onClick, OnBtnSendPress);
	}
    
    //关闭面板事件
    public void OnBtnClosePress()
    {

		HallManager.Instance.DestroyGameObject(this.gameObject);
    }

    private void OnBtnSendPress()
    {
        string str = UIInput_Content.value.Trim();

        // Both limits apply to the length of the converted byte array, not to the string's
        // character count.
        byte[] mBytes = CommonManager.StringToByteArray(str);
        //申诉信息过短
        if (mBytes.Length < 10)
        {

            Loading.Instance.ShowNoteMsg("建议信息太短，字符串长度最少为 10！");
            return;
        }

        //申诉信息过长
        if (mBytes.Length > 200)
        {

            Loading.Instance.ShowNoteMsg("建议信息太长，字符串长度最大为 200！");
            return;
        }
        string str1 = "手机端建议反馈";
        byte[] mTitle = CommonManager.StringToByteArray(str1, 50);

        // Holds up to 200 bytes of text; a new array is zero-filled, so every byte after the
        // copied text stays 0.
        byte[] tCSString = new byte[201];

        Array.Copy(mBytes, tCSString, mBytes.Length);

        C_USER_SUGGESTION tSuggestion = new C_USER_SUGGESTION(0);
        tSuggestion.szTitle = mTitle;
        tSuggestion.szUserSuggestion = tCSString;
        NetController.Instance.SendData(tSuggestion, 121, 8, ServerTypes.Z_SERVER);
  
    }
}
