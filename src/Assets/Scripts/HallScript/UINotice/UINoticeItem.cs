/*
 * Shows one entry of the notice list, either an image notice or a text notice, and reacts to
 * clicks on it. ShowImageNotice and ShowWordNotice fill the widgets from whichever of
 * TheImageNotice or TheWordNotice is set, so that notice must be assigned before they run.
 * Clicking an image notice opens its link. Clicking a text notice fetches the full text from the
 * web service and shows it in NoticeManager's detail label in place of the list panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using System.Text.RegularExpressions;

using Britetro.ServiceSDK.Common;
using Britetro.ServiceSDK.Data;

public class UINoticeItem : MonoBehaviour
{
    public UITexture UITexture_Image;
    public UILabel UILbl_Title;
    public UILabel UILbl_Time;

    public ImageNotice TheImageNotice;
    public WordNotice TheWordNotice;

    [HideInInspector]
    public UINotice NoticeManager;

    /// <summary>
    /// Set while a detail request is in flight so repeated clicks start only one GetNoticeDetail;
    /// it is cleared at the end of that coroutine.
    /// </summary>
    private bool IsLoading = false;
    // Use this for initialization
    void Start()
    {

    }

    public IEnumerator ShowImageNotice()
    {
        if (UITexture_Image != null)
        {
            WWW localFile = new WWW(CommonManager.WebAssetbundlePath() + TheImageNotice.PhoneImgUrl);
            yield return localFile;

            // On a failed download the error is logged and the texture is left as it was.
            if (localFile.error != null)
            {
                NGUIDebug.Log("  获取动态的logo出错 error:" + localFile.error);
                yield break;
            }
            UITexture_Image.mainTexture = localFile.texture;
            // Resizes the widget to the downloaded texture's pixel size.
            UITexture_Image.MakePixelPerfect();
        }
    }

    public void ShowWordNotice()
    {
        UILbl_Title.text = TheWordNotice.Title;

        DateTime datetime;
        // A parsable date is shown as year-month-day with the time dropped; any other string is
        // shown unchanged.
        if (DateTime.TryParse(TheWordNotice.Date, out datetime))
        {
            UILbl_Time.text = datetime.ToString("yyyy-MM-dd");
        }
        else
        {
            UILbl_Time.text = TheWordNotice.Date;
        }

    }

    void OnClick()
    {
        // An image notice takes precedence, so if both are set the text notice is ignored; an
        // image notice with an empty link does nothing.
        if (TheImageNotice != null)
        {
            if (!string.IsNullOrEmpty(TheImageNotice.WebUrl))
            {
                Application.OpenURL(TheImageNotice.WebUrl);
            }
        }
        else if (TheWordNotice != null)
        {
            if (!IsLoading)
            {
                IsLoading = true;
                StartCoroutine(GetNoticeDetail());
            }
        }
    }

    private IEnumerator GetNoticeDetail()
    {
        Loading.Instance.ShowLoadingMsg("正在加载中", "获取公告详细内容超时");

        List<Parameter> param = new List<Parameter>();
        param.Add(new Parameter("areaId", ConfigInfo.AreaID.ToString()));
        param.Add(new Parameter("nId", TheWordNotice.ID.ToString()));

        string webUrl = ConfigInfo.WEB_SERVICE_URL + "/News_Detailed.britetro?" + ParameterUtils.GetParamesQuery(param);
        Debug.Log("  请求公告的详细内容 webUrl:" + webUrl);
        // Spaces are stripped after logging, so the log shows the URL before removal; spaces
        // inside parameter values are removed too.
        webUrl = webUrl.Replace(" ", string.Empty);

        WWW www = new WWW(webUrl);
        yield return www;
        Loading.Instance.HideLoadingMsg();

        if (!string.IsNullOrEmpty(www.error))
        {
            Loading.Instance.ShowNoteMsg("获取公告失败！");
        }
        else
        {
            string dataStr = www.text;
            Debug.Log("  @@@@@@@@@ dataStr:" + dataStr);
            JsonData jd = JsonMapper.ToObject(dataStr);

            string code = jd["code"].ToString();
            string msg = jd["msg"].ToString();

            // Only a code of "1000" changes the view; any other code leaves the list shown and
            // adds no message.
            if (code.Equals("1000"))
            {
                NoticeManager.Parent_WordNotice.gameObject.SetActive(false);
                NoticeManager.UILbl_WordNoticeDetail.gameObject.SetActive(true);

                string valueString = jd["data"]["Content"].ToString();

                string pattern = "</?[^>]*>";
                // Drops every HTML tag, e.g. "<p>A&nbsp;B</p>" becomes "A&nbsp;B", and the next
                // line turns that into "A B".
                valueString = Regex.Replace(valueString, pattern, string.Empty);

              // Only these four entities are decoded; any others stay as literal text.
              string ss =     Regex.Replace(valueString, "&nbsp;", " ").Replace("&mdash;", "—").Replace("&ldquo;", "“").Replace("&rdquo;", "”");

                NoticeManager.UILbl_WordNoticeDetail.text = ss;

                NoticeManager.UIBtn_Return.gameObject.SetActive(true);
            }
        }


        IsLoading = false;
    }

}
