/*
 * Fills the static fields from StreamingAssets/ConfigInfo.txt in the static constructor, so the
 * file is read once, on the first access to any member. Lines starting with # and lines without
 * '=' are skipped. BServer, Game, ImageNotice and WordNotice lines may repeat, and each adds one
 * list entry. Every other key is matched by name to a public static field and converted to that
 * field's type. Keys with no matching field are ignored, and fields whose key is missing keep
 * their defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;

/// <summary>
/// 平台配置：启动时从 StreamingAssets/ConfigInfo.txt 读取(每行 键=值)
/// </summary>
public static class ConfigInfo
{
    public static string WEB_SERVICE_URL;
    public static string WEB_SITE_URL;
    public static string WEB_DOWNLOAD_URL;
    public static string URL_GETPASS;
    public static string URL_PAY;
    public static string LogoUrl;
    public static int LogoVersion;
    public static string GameLogoUrl;
    public static string Name_Platform;
    public static int AreaID;
    public static int WBFlag;                   //代理号
    public static bool IsHunFu;
    public static bool IsShowLogo;
    public static bool IsShowRegistAgency;
    public static bool IsMustRegistAgency;
    public static int ShowFamilyType;           //1: 连接家族服务器
    public static bool IsAlipay;
    public static bool IsWeiXinpay;
    public static bool IsCardpay;
    public static bool IsShowFogotPass;
    public static bool IsShowRememberPass;
    public static bool IsNeedYK;                //是否需要游客登录
    public static List<ServerAddress> BServerAddressList = new List<ServerAddress>();
    /// <summary>
    /// 大厅的游戏列表及版本
    /// </summary>
    public static List<GameItemInfo> GameList = new List<GameItemInfo>();
    /// <summary>
    /// 大厅的图片公告和文字公告
    /// </summary>
    public static List<ImageNotice> ImageNoticeList = new List<ImageNotice>();
    public static List<WordNotice> WordNoticeList = new List<WordNotice>();

    public static bool IsPad
    {
        // Read from CheckWide on every access rather than stored.
        get { return CheckWide.IsIpad; }
    }

    static ConfigInfo()
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "ConfigInfo.txt")))
        {
            // Splits only at the first '=', so a value may itself contain '='.
            int split = line.IndexOf('=');
            if (line.StartsWith("#") || split < 0)
            {
                continue;
            }
            string key = line.Substring(0, split).Trim();
            string value = line.Substring(split + 1).Trim();
            if (key == "BServer")
            {
                string[] address = value.Split(':');
                // The value is an IP literal and a port separated by a colon. A parse error throws
                // from the static constructor, and then every use of ConfigInfo fails with a
                // TypeInitializationException.
                BServerAddressList.Add(new ServerAddress { ServerIPAddress = IPAddress.Parse(address[0]), ServerPort = int.Parse(address[1]) });
            }
            else if (key == "Game")
            {
                string[] game = value.Split(',');
                // Fields are in the order id, name, version, package, and each Game line needs at
                // least four comma-separated parts.
                GameList.Add(new GameItemInfo { GameID = uint.Parse(game[0]), GameName = game[1], GameVersion = game[2], PackageName = game[3] });
            }
            else if (key == "ImageNotice")
            {
                string[] notice = value.Split(',');
                ImageNoticeList.Add(new ImageNotice { PhoneImgUrl = notice[0], WebUrl = notice[1] });
            }
            else if (key == "WordNotice")
            {
                string[] notice = value.Split(',');
                WordNoticeList.Add(new WordNotice { ID = int.Parse(notice[0]), Title = notice[1], Date = notice[2] });
            }
            else
            {
                // A key that appears again overwrites the earlier value.
                values[key] = value;
            }
        }
        // Convert.ChangeType needs text that fits the field type: bool fields take true/false (not
        // 1/0), and int fields take plain integers.
        foreach (System.Reflection.FieldInfo field in typeof(ConfigInfo).GetFields())
        {
            string value;
            if (values.TryGetValue(field.Name, out value))
            {
                field.SetValue(null, Convert.ChangeType(value, field.FieldType));
            }
        }
    }
}
