/*
 * Both coroutines build the bundle path from the current room's game ID, wait for the download and
 * pass one asset to the callback. They then unload the bundle while keeping that asset. On a
 * download error they log and end without calling the callback.
 */
using System.Collections;
using UnityEngine;

namespace Game_12101100
{
    /// <summary>
    /// 加载当前房间游戏的资源包(CommonManager.GetAssetBundleFilePath)，把资源交给回调
    /// </summary>
    public static class VALVIVO_Dwnload
    {
        /// <summary>
        /// 资源包的主资源(声音、图片)
        /// </summary>
        public static IEnumerator DownLoadAsset(string path, bool isCommon, Myevents events)
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isCommon, path));
            yield return assets;
            if (assets.error != null)
            {
                Debug.LogError("加载资源出错 " + path + " error:" + assets.error);
                yield break;
            }
            // The callback runs before Unload(false), which keeps loaded objects usable.
            events(assets.assetBundle.mainAsset);
            assets.assetBundle.Unload(false);
        }

        /// <summary>
        /// 资源包中名为 objectName 的物体(预制体)
        /// </summary>
        public static IEnumerator LoadAsset(string path, bool isCommon, Myevents2 events, string objectName)
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isCommon, path));
            yield return assets;
            if (assets.error != null)
            {
                Debug.LogError("加载资源出错 " + path + " error:" + assets.error);
                yield break;
            }
            // Whatever Load returns for objectName, including null, goes to the callback.
            events(assets.assetBundle.Load(objectName));
            assets.assetBundle.Unload(false);
        }
    }
}
