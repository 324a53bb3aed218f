/*
 * Downloads asset bundles from the web resource path and keeps them in a static dictionary keyed
 * by the relative url. GetAssetBundle returns null until DownloadAssetBundle has succeeded for
 * that url.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 从网站下载的资源包(logo、道具图片)，按地址缓存
/// </summary>
public static class AssetBundleManager
{
    private static readonly Dictionary<string, AssetBundle> Bundles = new Dictionary<string, AssetBundle>();

    public static AssetBundle GetAssetBundle(string url)
    {
        AssetBundle bundle;
        return Bundles.TryGetValue(url, out bundle) ? bundle : null;
    }

    /// <summary>
    /// 下载 WebAssetbundlePath() + url 的资源包，version 是资源的版本
    /// </summary>
    public static IEnumerator DownloadAssetBundle(string url, int version)
    {
        // The version query string makes each version a different URL.
        WWW www = new WWW(CommonManager.WebAssetbundlePath() + url + "?v=" + version);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("下载资源包出错 url:" + url + " error:" + www.error);
            yield break;
        }
        // The indexer replaces an earlier bundle stored for the same url.
        Bundles[url] = www.assetBundle;
    }
}
