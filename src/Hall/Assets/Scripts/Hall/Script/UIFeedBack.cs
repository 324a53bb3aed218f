/*
 * A feedback dialog in which three close buttons share one handler that destroys the dialog
 * through HallManager. The send button checks the trimmed text and sends it as a C_USER_SUGGESTION
 * with a fixed title.
 */
using UnityEngine;

namespace Game_12200100
{
    public class UIFeedBack : MonoBehaviour
    {
        /// <summary>
        /// 用户输入建议的框
        /// </summary>
        public UIInput UIInput_Content;
        /// <summary>
        /// 右边的关闭按钮
        /// </summary>
        public UIButton UIBtn_Close;
        /// <summary>
        /// 底部的关闭按钮
        /// </summary>
        public UIButton UIBtn_BackClose;
        /// <summary>
        /// 发送按钮
        /// </summary>
        public UIButton UIBtn_Send;
        /// <summary>
        /// 底部中间的关闭
        /// </summary>
        public UIButton UIBtn_BtnClose;

        void Start()
        {
            // EventDelegate.Set replaces any click handlers already on the button instead of
            // adding to them.
            EventDelegate.Set(UIBtn_Close.onClick, OnBtnClosePress);
            EventDelegate.Set(UIBtn_BackClose.onClick, OnBtnClosePress);
            EventDelegate.Set(UIBtn_BtnClose.onClick, OnBtnClosePress);
            EventDelegate.Set(UIBtn_Send.onClick, OnBtnSendPress);
        }

        /// <summary>
        /// 关闭的三个按钮
        /// </summary>
        public void OnBtnClosePress()
        {
            HallManager.Instance.DestroyGameObject(this.gameObject);
            
        }

        /// <summary>
        /// 发送入口
        /// </summary>
        void OnBtnSendPress()
        {
            string content  = UIInput_Content.value.Trim();
            byte[] byteValue = CommonManager.StringToByteArray(content);

            // Length is counted in bytes from CommonManager.StringToByteArray after trimming and
            // must be between 10 and 200; outside that range a note is shown and nothing is sent.
            if (byteValue.Length < 10)
            {
                Singleton<ZENVABEXLoading>.Instance.ShowNoteMsg("建议信息太短，字符串长度最少为 10！");
                return;
            }

            if (byteValue.Length > 200)
            {
                Singleton<ZENVABEXLoading>.Instance.ShowNoteMsg("建议信息太长，字符串长度最大为 200！");
                return;
            }

            // 主标题
            string title = "手机端建议反馈";
            // The title is converted with a length argument of 50.
            byte[] titleBytes = CommonManager.StringToByteArray(title, 50);

            // 内容
            byte[] contentBytes = new byte[201];
            // The buffer holds 201 bytes and the content is at most 200 after the check, so the
            // copy fits and at least the last byte stays zero.
            System.Array.Copy(byteValue, contentBytes, byteValue.Length);

            C_USER_SUGGESTION suggestion = new C_USER_SUGGESTION(0);
            suggestion.szTitle = titleBytes;
            suggestion.szUserSuggestion = contentBytes;

            NetController.Instance.SendData<C_USER_SUGGESTION>(suggestion, 121, 8, ServerTypes.Z_SERVER);
        }
    }

}
