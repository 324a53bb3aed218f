/*
 * Static helpers for the hall. They build bundle paths under StreamingAssets and on the website,
 * load a bundle through WWW and pass its instantiated main asset, texture or clip to a callback,
 * and convert between strings and zero-padded UTF-8 byte arrays. They also hash passwords with
 * MD5, test room-rule bits and wrap PlayerPrefs. The bundle loaders are coroutines: the callback
 * runs only after a successful load, and on error the problem is logged and the callback is not
 * called. Each bundle is unloaded with false right after use, which frees the bundle and keeps the
 * objects taken from it.
 */
using System;
using System.Collections;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// 公共方法：资源包路径和加载、字符串与字节数组、密码、房间规则、PlayerPrefs
/// </summary>
public static class CommonManager
{
    /// <summary>
    /// 房间规则 dwRoomRule 的位：自动坐下的房间(不显示桌子列表)
    /// </summary>
    public const int ROOM_RULE_AUTO_SIT = 0x01;
    /// <summary>
    /// 房间规则 dwRoomRule 的位：百家乐虚拟桌子的房间
    /// </summary>
    public const int ROOM_RULE_BJL_VIRTUAL_DESK = 0x02;

    /// <summary>
    /// 账号相关的消息(注册的结果在 MDM_GP_LOGON / 11 返回)
    /// </summary>
    public enum OPCodeModule
    {
        OPCODE_ACCOUNT_INFO = 100,
    }

    public enum SUBOPCode_Account
    {
        SUB_C_REG_QUICK = 10,       //快速注册，结果为 11
    }

    #region 资源包
    /// <summary>
    /// 随安装包提供的资源目录(以 / 结尾)，其下按游戏 ID 分目录
    /// </summary>
    public static string AssetBundlePath()
    {
        // The trailing slash lets the game id be appended directly.
        return Application.streamingAssetsPath + "/AssetBundle/";
    }

    /// <summary>
    /// 网站上的资源目录(以 / 结尾)
    /// </summary>
    public static string WebAssetbundlePath()
    {
        return ConfigInfo.WEB_SITE_URL + "/";
    }

    /// <summary>
    /// 游戏 gameID(大厅为 0)的资源包地址，用于 WWW
    /// </summary>
    public static string GetAssetBundleFilePath(uint gameID, bool isIndependentRoom, string assetBundleFilePath)
    {
        // assetBundleFilePath is appended right after the id, so it needs its own leading slash.
        // isIndependentRoom does not affect the result.
        return "file://" + AssetBundlePath() + gameID + assetBundleFilePath;
    }

    public static string GetFileData(string path)
    {
        return System.IO.File.ReadAllText(path);
    }

    /// <summary>
    /// 加载资源包中的界面放到 parent 下
    /// </summary>
    public static IEnumerator LoadMainGameObject(uint gameID, bool isIndependentRoom, string assetBundleFilePath, Transform parent)
    {
        // Yielding the inner coroutine makes this one wait until the bundle is loaded and the
        // callback has run.
        yield return CreateGameObjectFromAssetBundle(isIndependentRoom, assetBundleFilePath, go =>
        {
            // After parenting, the local position and scale are reset so the object sits at the
            // parent's origin at unit scale.
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }, gameID);
    }

    /// <summary>
    /// 加载资源包，实例化其主资源，交给 callBack
    /// </summary>
    public static IEnumerator CreateGameObjectFromAssetBundle(bool isIndependentRoom, string assetBundleFilePath, Action<GameObject> callBack, uint gameID)
    {
        WWW assets = new WWW(GetAssetBundleFilePath(gameID, isIndependentRoom, assetBundleFilePath));
        yield return assets;
        if (assets.error != null)
        {
            Debug.LogError("加载资源包出错 path:" + assetBundleFilePath + " error:" + assets.error);
            yield break;
        }
        // Instantiated before Unload(false), so the clone survives the bundle being released.
        GameObject go = UnityEngine.Object.Instantiate(assets.assetBundle.mainAsset) as GameObject;
        assets.assetBundle.Unload(false);
        callBack(go);
    }

    /// <summary>
    /// 加载当前房间游戏的资源包中的图片(与包同名)，交给 callBack
    /// </summary>
    public static IEnumerator CreateTextureFromAssetsBundle(bool isIndependentRoom, string assetBundleFilePath, Action<Texture> callBack)
    {
        // Not an iterator itself: it returns the inner coroutine, and nothing loads until the
        // caller runs it.
        return LoadAssetFromAssetsBundle(isIndependentRoom, assetBundleFilePath, typeof(Texture), asset => callBack(asset as Texture));
    }

    /// <summary>
    /// 加载当前房间游戏的资源包中的声音(与包同名)，交给 callBack
    /// </summary>
    public static IEnumerator CreateAudioFromAssetsBundle(bool isIndependentRoom, string assetBundleFilePath, Action<AudioClip> callBack)
    {
        return LoadAssetFromAssetsBundle(isIndependentRoom, assetBundleFilePath, typeof(AudioClip), asset => callBack(asset as AudioClip));
    }

    private static IEnumerator LoadAssetFromAssetsBundle(bool isIndependentRoom, string assetBundleFilePath, Type type, Action<UnityEngine.Object> callBack)
    {
        // Uses the current room's game id rather than a parameter, so room info must already be
        // set.
        WWW assets = new WWW(GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom, assetBundleFilePath));
        yield return assets;
        if (assets.error != null)
        {
            Debug.LogError("加载资源包出错 path:" + assetBundleFilePath + " error:" + assets.error);
            yield break;
        }
        // The asset name is the file name without its extension; for example, "/sub/bg.unity3d"
        // loads the asset named "bg".
        callBack(assets.assetBundle.Load(System.IO.Path.GetFileNameWithoutExtension(assetBundleFilePath), type));
        assets.assetBundle.Unload(false);
    }
    #endregion

    #region 字符串
    /// <summary>
    /// 字节数组(以 0 结尾)转字符串
    /// </summary>
    public static string ByteArrayToString(byte[] bytes)
    {
        if (bytes == null)
        {
            return string.Empty;
        }
        // Stops at the first zero byte and uses the whole array if there is none. For example, 41
        // 42 00 43 gives "AB".
        int length = Array.IndexOf(bytes, (byte)0);
        return Encoding.UTF8.GetString(bytes, 0, length < 0 ? bytes.Length : length);
    }

    public static byte[] StringToByteArray(string str)
    {
        return Encoding.UTF8.GetBytes(str);
    }

    /// <summary>
    /// 字符串转定长的字节数组，不足补 0
    /// </summary>
    public static byte[] StringToByteArray(string str, int length)
    {
        byte[] bytes = new byte[length];
        byte[] strBytes = StringToByteArray(str);
        // A longer string is cut at length bytes, which can split a multi-byte UTF-8 character. A
        // shorter one leaves trailing zeros; for example, "abc" with length 5 gives 61 62 63 00
        // 00.
        Array.Copy(strBytes, bytes, Math.Min(strBytes.Length, length));
        return bytes;
    }

    public static string TrimByteString(string str)
    {
        // Strips zero padding, spaces and line breaks from both ends.
        return str.Trim('\0', ' ', '\r', '\n');
    }

    /// <summary>
    /// 密码的 MD5
    /// </summary>
    public static byte[] EncryptPwd(string password)
    {
        using (MD5 md5 = MD5.Create())
        {
            // Returns the raw 16-byte digest of the UTF-8 bytes, not hex text.
            return md5.ComputeHash(Encoding.UTF8.GetBytes(password));
        }
    }

    public static bool IsIPString(string str)
    {
        IPAddress address;
        // Requires exactly four dot-separated parts before TryParse, because TryParse alone also
        // accepts short forms such as "1" and IPv6 text.
        return str.Split('.').Length == 4 && IPAddress.TryParse(str, out address);
    }

    public static string GetIPStr(string str)
    {
        return TrimByteString(str);
    }
    #endregion

    #region 货币和奖励
    public static string GetMoneyName()
    {
        return GetMoneyTypeName(HallManager.MoneyType);
    }

    public static string GetMoneyTypeName(int type)
    {
        return HallManager.Instance.GetMoneyTypeName(type);
    }

    /// <summary>
    /// 奖励的说明：奖励类型 1 富贵豆(存入银行) 2 奖券 4 元宝(HallManager 按此记入用户信息)，其他为道具
    /// </summary>
    public static string GetRawardByRewardType(int rewardType, int amount, int propID)
    {
        // Maps reward types to money type indexes: 1→0, 4→1, 2→2 and anything else to -1. When the
        // name comes back null or empty, the reward is shown as a prop; for example, propID 7 with
        // amount 2 gives "道具7×2".
        string moneyName = GetMoneyTypeName(rewardType == 1 ? 0 : rewardType == 4 ? 1 : rewardType == 2 ? 2 : -1);
        return string.IsNullOrEmpty(moneyName) ? "道具" + propID + "×" + amount : amount + moneyName;
    }
    #endregion

    #region 房间
    public static bool IsAutoSit(int roomRule)
    {
        return (roomRule & ROOM_RULE_AUTO_SIT) != 0;
    }

    public static bool IsBJLVirtualDeskType(int roomRule, MSG_GR_GAME_BJL_VIRTUAL_DESK virtualDesk)
    {
        // True only when the room has the virtual-desk bit and there is at least one virtual desk.
        return (roomRule & ROOM_RULE_BJL_VIRTUAL_DESK) != 0 && virtualDesk.iVirtualDeskCount > 0;
    }

    /// <summary>
    /// 本地游戏资源的版本
    /// </summary>
    public static string GetLocalGameVersion(uint gameID)
    {
        GameItemInfo game = ConfigInfo.GameList.Find(g => g.GameID == gameID);
        // A null GameVersion is returned as an empty string.
        return game.GameVersion ?? string.Empty;
    }
    #endregion

    public static void OpenMemberWebUrl(string url)
    {
        // The current login id is appended as the userName query, so url should not already carry
        // a query string.
        Application.OpenURL(url + "?userName=" + CommonBase._MyUserInfo.szLoginID);
    }

    public static int GetIntPlayerPrefs(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static string GetStringPlayerPrefs(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }
}
